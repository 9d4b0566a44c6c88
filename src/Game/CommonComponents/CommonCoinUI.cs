/*
 * Shows a resource's name, icon atlas and count. SetCoinType tracks a base resource whose count is
 * read from GameProxy. SetGameResType shows a given GameResData with an optional name prefix and
 * count. Both methods cache the optional UITable first, because each SetCount repositions that
 * table after changing the text. The same file holds FunctionAllowedOpen, which shows or hides its
 * object at Awake from FunctionData.
 */
using UnityEngine;
using Zenlavio.Game.Model;

namespace Zenlavio.Game.CommonComponents
{
    public class CommonCoinUI : MonoBehaviour
    {
        //语言包
        public UILabel lbCoinName;
        public UISprite sprCoin;
        public UILabel lbCoinCount;
        public bool isBigIcon;       //是否是使用title里面或者33的小图标 
        private UITable table;

        public CommonCoinUI()
        {
        }

        public void SetCoinType(EBaseResType type)
        {
            // The UITable may be missing; DoReposition skips the reposition in that case.
            this.table = this.transform.GetComponent<UITable>();
            this._type = type;
            lbCoinName.text = GameResUtil.GetBaseResName(this._type);
            // The atlas comes from a fresh GameResData of type RES rather than from type, so every
            // base resource uses the same atlas lookup.
            GameResData data = new GameResData();
            data.eGameResType = EGameResType.RES;
            sprCoin.atlas = GameResUtil.GetGameResAtlas(data, isBigIcon);

            this.RefreshCount();
        }

        //如果一个游戏资源种类代表了数值，那么就传入0，如果代表了个数那么传入名字的前缀编号
        public void SetGameResType(GameResData data, uint namePrefixId = 0, int count = -1)
        {
            this.table = this.transform.GetComponent<UITable>();
            this._resData = data;

            if (namePrefixId != 0)
            {
                lbCoinName.text = GameBase.Language.Language.GetLanguageById(namePrefixId, GameResUtil.GetGameResName(this._resData));
            }
            else
            {
                lbCoinName.text = GameResUtil.GetGameResName(this._resData);
            }

            sprCoin.atlas = GameResUtil.GetGameResAtlas(data, isBigIcon);
            // A count of zero or more overrides data.count. The default of -1 falls back to
            // data.count.
            if (count >= 0)
            {
                SetCount((uint)count);
            }
            else
            {
                SetCount(data.count);
            }
        }

        void SetCount(uint count)
        {
            lbCoinCount.text = count.ToString();

            DoReposition();
        }

        public void RefreshCount()
        {
            // Reads the base resource type stored by SetCoinType.
            SetCount(GameProxy.instance.GetBaseRes(this._type));
        }

        void DoReposition()
        {
            if (this.table != null)
            {
                this.table.Reposition();
            }
        }

        private EBaseResType _type;
        private GameResData _resData;
    }
}

/// <summary>
/// At Awake the object stays active only when function data exists and isShow is set. Otherwise it
/// is hidden, and if resetParent is set it is moved under its grandparent.
/// </summary>
public class FunctionAllowedOpen : UnityEngine.MonoBehaviour
{
    public Zenlavio.Game.FunctionType funcType;
    public bool resetParent = false; //是否需要将parent更新为父亲的父亲

    private void Awake()
    {
        Zenlavio.Game.Model.FunctionData data = Zenlavio.Game.Model.FunctionData.GetFunctionData((uint)this.funcType);
        if (data != null && data.isShow)
        {
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
            if (this.resetParent && this.transform.parent.parent != null)
            {
                this.transform.SetParent(this.transform.parent.parent, false);
            }
        }
    }
}

/*
 * Shows a popup presenting one newly obtained hero, with its name, base stars, description, a 3D
 * model playing its win animation and a recruit effect. Start plays the open animation and only
 * allows closing one second later, through EnableClose. ShowModelInterface builds the model and
 * then starts a timed chain: ShowModelDes after 0.5 s, then OnDesModelMove, then
 * OnTransformLabelModel after another 0.1 s. This chain reveals the description, scales in
 * goModelTrans, and finally shows the close button and enables the background collider.
 * ShowModelInterface also schedules ClickClose two seconds after it runs.
 */
using Zenlavio.Battle.Soldier;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Hero.Model;
using Zenlavio.Helper;
using Zenlavio.Item.Controller;
using Zenlavio.Item.Model;
using Zenlavio.Mgr;
using Zenlavio.Util;
using Zenlavio.UI;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.UI.Component;
using UnityEngine;
using Zenlavio.Protocol;
using GameBase;
using System;
namespace Zenlavio.Item.View
{
    public class GetHeroView : MonoBehaviour {

        //prefab地址
        public static string m_strPrefabPath = "ui/itembag/get_hero_view";
        public GameObject m_goCore;

        public BoxCollider boxShowModelBg;

        //模型界面
        public GameObject goShowModel;
        public GameObject goModel;//3D模型
        //名字
        public UILabel labelModelName;
        //星
        public UISprite[] spriteStars;
        //描述
        public UILabel labelModelDes;
        //点击继续
        public UILabel labelTransform;
        //动画
        public GameObject goFxRecruitHero;
        public Transform tranEffectEx;

        public GameObject goDes;
        public GameObject goModelTrans;
        public UIButton goModelCloseBtn;
        public UILabel goModelCloseLb;
        //星级
        public UITable tableStars;

        public Transform titleLabelT;

        /// <summary>
        /// 是否可以关闭获得英雄窗口.
        /// </summary>
        private bool _canClose = false;

        void Start () {
            Zenlavio.Util.UIUtil.SetText(titleLabelT, GameBase.Language.Language.GetLanguageById(139000002));//获得以下英雄
            m_goCore.transform.localScale = Vector3.one;
            Zenlavio.Util.UIUtil.PlayOpenViewAni(m_goCore, Zenlavio.Util.UIUtil.EViewAniType.NormalView);

            goModelCloseLb.text = GameBase.Language.Language.GetLanguageById(10310003);

            // Invoke uses the method name, so EnableClose must keep its name.
            this.Invoke("EnableClose", 1.0f);
        }

        private void EnableClose()
        {
            _canClose = true;
        }
        /// <summary>
        /// type and rewardId are not read; everything shown is built from id alone.
        /// </summary>
        public void ShowModelInterface(UInt32 id, EGameResType type, UInt32 rewardId)
        {
            m_goCore.transform.localScale = Vector3.one;
            // The background collider stays off until OnTransformLabelModel, so the background
            // takes no NGUI clicks during the intro.
            boxShowModelBg.enabled = false;
            //信息
            HeroInfo info = new HeroInfo(id);
            HeroData data = HeroData.GetHeroData(id);


            //名字
            labelModelName.text = GameBase.Language.Language.GetLanguageById(data.heroNameWordsId);
            //星
            for (int i = 0; i < spriteStars.Length; i++)
            {
                // For example, baseStar 3 with five star sprites shows sprites 0 to 2 and hides 3
                // and 4; the table is then asked to reposition.
                if (i + 1 <= data.baseStar)
                {
                    spriteStars[i].gameObject.SetActive(true);
                }
                else
                {
                    spriteStars[i].gameObject.SetActive(false);
                }
            }
            tableStars.repositionNow = true;
            //描述
            labelModelDes.text = GameBase.Language.Language.GetLanguageById(data.heroDescWordsId);

            //动画
            goFxRecruitHero.SetActive(true);

            //模型
            //这里需要清空下，有时会多创建一个英雄
            TransformUtil.ClearChildren(goModel.transform, true);
            SoldierInstance instance = Zenlavio.Battle.Soldier.SoldierInstance.CreateSoldierInstance(info, "show");

            UIPanel panel = gameObject.GetComponent<UIPanel>();
            // The model receives the panel's sortingOrder plus one through RenderChanger.
            instance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(panel.sortingOrder + 1);

            instance.transform.SetParent(goModel.transform, false);

            // A particle scale of 0.4 is applied to everything under goModel, and the model is
            // moved to the NGUI layer recursively.
            ParticleSystemScaler.SetParticleSystemScale(goModel, 0.4f);
            TransformUtil.SetLayerRecursion(instance.transform, LayerMask.NameToLayer("NGUI"));

            // The animation plays on the first child of goModel, which is expected to be the
            // instance just parented there.
            SoldierInstance _instance = goModel.transform.GetChild(0).GetComponent<SoldierInstance>();
            goModel.transform.localPosition = new Vector3(0, -149, -5);
            // Starts the reveal chain. ShowModelDes is started by name so that OnDesModelMove can
            // stop it by the same name.
            OnFinishModelMove();
            if (!goShowModel.activeInHierarchy)
            {
                goShowModel.SetActive(true);
            }

            _instance.PlayAni("win");
            SoundMgr.PlayEff(instance.gameObject, info.data.soundShow);

            //模型界面
            goDes.SetActive(false);
            // These are hidden here and shown again step by step by the timed chain.
            goModelTrans.SetActive(false);
            goModelCloseBtn.gameObject.SetActive(false);

            // The auto close after two seconds only takes effect if _canClose is already true at
            // that moment; otherwise ClickClose does nothing.
            this.Invoke("ClickClose", 2.0f);
        }
        //英雄模型动作完成
        private void OnFinishModelMove()
        {
            StartCoroutine("ShowModelDes");
        }
        IEnumerator ShowModelDes()
        {
            yield return new WaitForSeconds(0.5f);
            goDes.SetActive(true);

            OnDesModelMove();
        }
        private void OnDesModelMove()
        {
            StopCoroutine("ShowModelDes");
            goModelTrans.SetActive(true);
            // A TweenScale is added and then configured to grow goModelTrans from zero to full
            // size in 0.1 s.
            goModelTrans.AddComponent<TweenScale>();
            TweenScale scale = goModelTrans.GetComponent<TweenScale>();
            scale.from = new Vector3(0, 0, 0);
            scale.to = new Vector3(1, 1, 1);
            scale.duration = 0.1f;
            // The delay matches the 0.1 s tween duration.
            Invoke("OnTransformLabelModel", 0.1f);
        }
        //提示
        private void OnTransformLabelModel()
        {
            goModelCloseBtn.gameObject.SetActive(true);
            boxShowModelBg.enabled = true;

        }

        //其他面板或子界面调用的关闭
        public void ClickClose()
        {
            // Before EnableClose has run, both clicks and the scheduled auto close are ignored.
            if (_canClose)
            {
                m_goCore.transform.localScale = Vector3.one;
                TweenPosition component = goModel.GetComponent<TweenPosition>();
                TweenPosition position = goDes.GetComponent<TweenPosition>();
                TweenScale scale = goModelTrans.GetComponent<TweenScale>();
                // The tween components on goModel, goDes and goModelTrans are destroyed before the
                // popup is closed.
                Destroy(component);
                Destroy(position);
                Destroy(scale);
                RealClose();
            }
        }

        /// <summary>
        /// 真实的关闭界面.
        /// </summary>
        private void RealClose()
        {
            //隐藏弹窗
            UIMgr.instance.Close(m_strPrefabPath);
        }
    }
}

/*
 * Shows one photo entry. setPhoto records the photo id, points the sprite at the given atlas and
 * sprite name, and sets a depth that UIUtil.ArrangeIconDepthByAtlas derives from the atlas name
 * and the base value 21.
 */
using UnityEngine;
using Zenlavio.Util;
using GameBase;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using Zenlavio.Effect;
using Zenlavio.Task.Model;
using Zenlavio.Game;
using Zenlavio.Tips.View;

namespace Zenlavio.PlayerInfoMsg.View
{
    public class PlayerPhotoTemplate : MonoBehaviour
    {
        public uint m_photoId;
        public UISprite m_photoSprite;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void setPhoto(uint photoId, string name, UIAtlas atlas)
        {
            m_photoId = photoId;
            m_photoSprite.atlas = atlas;
            m_photoSprite.spriteName = name;
            m_photoSprite.depth = UIUtil.ArrangeIconDepthByAtlas(atlas.name, 21);
        }


    }
}

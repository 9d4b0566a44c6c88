/*
 * Flipbook animation over a sprite sheet. On enable it caches the renderer's shared material and
 * the cell size of an xNum by yNum grid. Each fixed step then advances a 1-based frame index once
 * per 1/fps seconds, forward or backward with wrap-around, and moves the material's main texture
 * offset to that cell. Because the shared material is changed, every renderer using it shows the
 * same frame.
 */
using UnityEngine;

namespace GameBase.Effect
{
    public class FrameAnimation : MonoBehaviour
    {
        public bool reversePlay = false;

		public float offsetX = -0.25f;
        public int xNum = 4;
        public int yNum = 2;
        public int fps = 1;
        /// <summary>
        /// When true, frames advance on real time, so changing timeScale does not slow or stop the
        /// animation.
        /// </summary>
        public bool ignoreTimeScale = true;

        private Material _material;
        private float _startTime = 0;

        //图片索引
        private int _imgIndex = 0;
        private float _spanX = 0;
        private float _spanY = 0;
        private float _imgShowTime = 0;
        private Vector2 _textureOffset = Vector2.zero;

        // Use this for initialization
        void OnEnable()
        {
            if (renderer)
            {
                // Without a renderer, _material stays null and FixedUpdate does nothing.
                _material = renderer.sharedMaterial;
            }
            _startTime = 0;
            if (!reversePlay)
            {
                _imgIndex = 1;
            }
            else
            {
                // Reverse play starts at the last cell, for example 8 on a 4 by 2 grid.
                _imgIndex = xNum * yNum;
            }
            _spanX = 1.0f / xNum;
            _spanY = 1.0f / yNum;
            // With fps 0 this float division gives infinity, so the frame never advances.
            _imgShowTime = 1.0f / fps;
        }


        void FixedUpdate()
        {
            if (_material == null || xNum == 0 || yNum == 0)
                return;
            // The timer resets to zero on each advance, dropping leftover time, so at most one
            // frame moves per fixed step.
            _startTime += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
            if (!reversePlay)
            {
                if (_startTime > _imgShowTime)
                {
                    _startTime = 0;
                    _imgIndex++;
                }
                if (_imgIndex > xNum * yNum)
                {
                    _imgIndex = 1;
                }
            }
            else
            {
                if (_startTime > _imgShowTime)
                {
                    _startTime = 0;
                    _imgIndex--;
                }
                if (_imgIndex < 1)
                {
                    _imgIndex = xNum * yNum;
                }
            }
            //set current texture for material 
            _textureOffset.x = (_imgIndex % xNum) * _spanX + offsetX;
            // The row is (index - 1) / xNum. On a 4-wide grid, indices 1-4 give row 0 and 5-8 give
            // row 1, an offset of 0.5 when yNum is 2.
            _textureOffset.y = ((_imgIndex - 1) / xNum) * _spanY;
            _material.mainTextureOffset = _textureOffset;
        }
    }
}

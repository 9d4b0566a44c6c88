/*
 * Scrolls the main texture offset of the renderer's shared material by speedX and speedY per
 * second. Every object sharing that material therefore scrolls together.
 */
using UnityEngine;

namespace GameBase.Effect
{
	public class UVAnimation : MonoBehaviour 
	{
        public float speedX = 0.1f;
		public float speedY = 0.1f;
		/// <summary>
		/// When true, scrolling uses unscaled time and continues while timeScale is 0.
		/// </summary>
		public bool ignoreTimeScale;
        private Material _material;

		private Vector2 _textureOffset = Vector2.zero;

		// Use this for initialization
		void Start () 
		{
            if (renderer)
            {
                // Without a renderer, _material stays null and Update does nothing.
                _material = renderer.sharedMaterial;
            }
		}
		
		// Update is called once per frame
		void Update () 
		{
			if(_material != null)
			{
		        if(speedX != 0)
		        {
					_textureOffset.x += speedX * (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
					// Keeps the offset in -1..1 by shifting one whole unit. For example, 0.98 plus
					// a step of 0.05 gives 1.03, which wraps to 0.03.
					if (_textureOffset.x > 1) {
						_textureOffset.x -= 1;
					} else if (_textureOffset.x < -1) {
						_textureOffset.x += 1;
					}
		        }
		
		        if (speedY != 0) {
					_textureOffset.y += speedY * (ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime);
					if (_textureOffset.y > 1) {
						_textureOffset.y -= 1;
					} else if (_textureOffset.y < -1) {
						_textureOffset.y += 1;
					}
		        }
		        // Written every frame, even when both speeds are zero.
		        _material.mainTextureOffset = _textureOffset;
			}
        }
	}
}

using UnityEngine;

namespace Zenlavio.Helper
{
	// Keeps a reference to the font asset inside the prefab,
	// so the relation between the prefab font and the real font is preserved.
	public class FontBrokenFixer : MonoBehaviour
	{
		public UnityEngine.Font baseFont;
		
		void Start()
		{
		}
	}
}

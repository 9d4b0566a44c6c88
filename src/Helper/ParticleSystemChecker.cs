/*
 * Debug overlay with three buttons that log, as errors, the live particle count summed over every
 * ParticleSystem under the home, UI or battle root, each found by its absolute scene path.
 */
using UnityEngine;

namespace Zenlavio.Helper
{
    public class ParticleSystemChecker : MonoBehaviour
    {
        void OnGUI()
        {
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("家园所有粒子数"))
            {
                Debug.LogError(GetParticleCount(GameObject.Find("/home")));
            }
            if (GUILayout.Button("UI所有粒子数"))
            {
                Debug.LogError(GetParticleCount(GameObject.Find("/MainRoot")));
            }
            if (GUILayout.Button("战斗所有粒子数"))
            {
                Debug.LogError(GetParticleCount(GameObject.Find("/BattleRoot")));
            }
            GUILayout.EndHorizontal();
        }

        private int GetParticleCount(GameObject targetGO)
        {
            int sum = 0;
            // A missing root gives 0. Inactive descendants are included, so their systems' current
            // counts are summed as well.
            if (targetGO != null)
            {
                ParticleSystem[] systemArr = targetGO.transform.GetComponentsInChildren<ParticleSystem>(true);
                for (int i = 0, icnt = systemArr.Length; i < icnt; i++)
                {
                    ParticleSystem ps = systemArr[i];
                    sum += ps.particleCount;
                }
            }
            return sum;
        }
    }
}

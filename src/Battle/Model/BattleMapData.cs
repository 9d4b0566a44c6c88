/*
 * Captures a battle's layout from a Transform hierarchy into a serializable asset. FromTransform
 * reads the named children of the config root: six hero start points, a start camera, six hero
 * victory points, a victory camera and a list of stages. It copies each Transform into an
 * MTransform, which keeps only world position and rotation. Each stage adds six hero points, one
 * point and one BattleMonsterData per monster child, and two camera poses. Every call replaces the
 * previous lists, and BattleController reads the first stage's monster list when it reports guild
 * battles.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zenlavio.Game.Model;

namespace Zenlavio.Battle.Model
{
    [Serializable]
    public class BattleMapData : ScriptableObject
    {
        public const string BASE_PATH = "config/battle_map_data/";

        public List<MTransform> heroBornMTList;
        public MTransform cameraBornMT;
        public List<MTransform> heroWinMTList;
        public MTransform cameraWinMT;
        public List<BattleStageData> battleStageDataList;




        /// <summary>
        /// configRoot must have children named hero_born, camera_born, hero_win, camera_win and
        /// stages. If a name is missing, Find returns null and the next access throws.
        /// </summary>
        public void FromTransform(Transform configRoot)
        { 
            Transform trans = configRoot.Find("hero_born");
            heroBornMTList = new List<MTransform>();
            Transform child;
            // Only the first six children are read. Fewer than six makes GetChild fail, and any
            // extra children are ignored.
            for (int i = 0; i < 6; i++)
            {
                child = trans.GetChild(i);
                heroBornMTList.Add(new MTransform(child));
            }

            trans = configRoot.Find("camera_born");
            cameraBornMT = new MTransform(trans);

            trans = configRoot.Find("hero_win");
            heroWinMTList = new List<MTransform>();
            for (int i = 0; i < 6; i++)
            {
                child = trans.GetChild(i);
                heroWinMTList.Add(new MTransform(child));
            }

            trans = configRoot.Find("camera_win");
            cameraWinMT = new MTransform(trans);




            Transform stagesTrans = configRoot.Find("stages");
            battleStageDataList = new List<BattleStageData>();
            Transform stageTrans;
            // Stages keep the order of their children under stages, so stage 0 is the first child.
            for (int i = 0, count = stagesTrans.childCount; i < count; i++)
            {
                stageTrans = stagesTrans.GetChild(i);
                BattleStageData data = new BattleStageData();
                data.heroMTList = new List<MTransform>();
                trans = stageTrans.Find("hero");
                for (int j = 0; j < 6; j++)
                {
                    child = trans.GetChild(j);
                    data.heroMTList.Add(new MTransform(child));
                }
                data.monsterMTList = new List<MTransform>();
                data.battleMonsterDataList = new List<BattleMonsterData>();
                trans = stageTrans.Find("monster");
                // Unlike heroes, the monster count follows the child count. monsterMTList and
                // battleMonsterDataList grow together, so index j refers to the same monster in
                // both.
                for (int j = 0, countt = trans.childCount; j < countt; j++)
                {
                    child = trans.GetChild(j);
                    data.monsterMTList.Add(new MTransform(child));
                    // The child's name is the monster ID and must be an integer. For example, a
                    // child named 1001 gives monsterId 1001, and any non-integer name makes
                    // int.Parse throw.
                    data.battleMonsterDataList.Add(new BattleMonsterData(int.Parse(child.name)));
                }
                trans = stageTrans.Find("camera");
                data.cameraMT = new MTransform(trans);
                trans = stageTrans.Find("camerarotate");
                data.cameraRotateMT = new MTransform(trans);
                battleStageDataList.Add(data);
            }

        }

    }


    [Serializable]
    public class BattleStageData
    {
        public List<MTransform> heroMTList;
        public List<MTransform> monsterMTList;
        public List<BattleMonsterData> battleMonsterDataList;
        public MTransform cameraMT;
        public MTransform cameraRotateMT;
    }


    [Serializable]
    public class BattleMonsterData
    {
        public int monsterId;
        public int monsterNameWordId;
        public string propertyDataString;
        /// <summary>
        /// Excluded from Unity serialization, so this value is not stored in the asset.
        /// </summary>
        [NonSerialized]
        public string skillIdString;

        /// <summary>
        /// Only the ID is set here. The name word ID and property string keep their default values.
        /// </summary>
        public BattleMonsterData(int id)
        {
            monsterId = id;
        }
    }

    [Serializable]
    public class MTransform
    {
        public Vector3 position;
        public Quaternion rotation;


        /// <summary>
        /// Copies world-space values rather than local ones and keeps no link to the Transform.
        /// </summary>
        public MTransform(Transform t)
        {
            position = t.position;
            rotation = t.rotation;
        }
    }
}

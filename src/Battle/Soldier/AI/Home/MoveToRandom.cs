/*
 * A behaviour-tree action that sends a home soldier to a random destination and stays Running
 * until HomeSoldierInstance.MoveTo calls MoveCompleteHandler. With 70% odds it picks an NPC
 * position, avoiding the NPC chosen last time when more than one exists. Otherwise, or when there
 * are no NPCs, it picks a random home position from GameData. When no position is available, the
 * handler fires at once and the node succeeds on the same tick.
 */
using System;
using GameBase.BT;
using GameBase.BT.Actions;
using Zenlavio.Home.Model;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.Home;


namespace Zenlavio.Battle.Soldier.AI.Home
{
    public class MoveToRandom : GameBase.BT.Actions.Action<SoldierInstance>
    {
        /// <summary>
        /// Static and shared by every instance. It is built once from the NPC dictionary on first
        /// use and never rebuilt.
        /// </summary>
        public static List<NpcData> _npcDataList;

        private NpcData _lastNpcData;
        private Vector3 _lastPos;
        private bool _moveComplete;
        protected override ENodeStatus OnStart()
        {
            // Range(0, 100) returns 0–99, so values below 70 give a 70% chance.
            if (UnityEngine.Random.Range(0, 100) < 70)
            {
                NpcData npcData = GetRandomNpc();
                // Re-rolls while it draws the same NPC as last time. The Count > 1 guard stops an
                // endless loop when only one NPC exists.
                while (_lastNpcData != null && _lastNpcData == npcData && _npcDataList.Count > 1)
                {
                    npcData = GetRandomNpc();
                }

                _lastNpcData = npcData;
                if (_lastNpcData != null)
                {
                    _lastPos = Vector3.zero;
                    // NPC destinations pass a span from HomeProxy.NpcMoveSpan for that NPC id,
                    // while random positions below pass 0.
                    Context.GetComponent<Zenlavio.Home.HomeSoldierInstance>().MoveTo(_lastNpcData.position, HomeProxy.NpcMoveSpan(npcData.id), MoveCompleteHandler);
                }
                else
                {
                    _lastNpcData = null;
                    _lastPos = Zenlavio.Game.Model.GameData.GetGameData().GetHomeRandomPos();
                    // A zero vector is treated as "no position found".
                    if (_lastPos != Vector3.zero)
                    {
                        Context.GetComponent<Zenlavio.Home.HomeSoldierInstance>().MoveTo(_lastPos, 0, MoveCompleteHandler);
                    }
                    else
                    {
                        MoveCompleteHandler(false, null);
                    }
                }
            }
            else
            {
                _lastNpcData = null;
                _lastPos = Zenlavio.Game.Model.GameData.GetGameData().GetHomeRandomPos();
                if (_lastPos != Vector3.zero)
                {
                    Context.GetComponent<Zenlavio.Home.HomeSoldierInstance>().MoveTo(_lastPos, 0, MoveCompleteHandler);
                }
                else
                {
                    MoveCompleteHandler(false, null);
                }
            }


            // If the handler has already fired, this returns Success at once.
            return OnUpdate(0);
        }

        public static NpcData GetRandomNpc()
        {
            if (_npcDataList == null)
            {
                _npcDataList = new List<NpcData>(NpcData.GetNpcDataDic().Values);
            }

            if (_npcDataList.Count == 0)
                return null;

            return _npcDataList[UnityEngine.Random.Range(0, _npcDataList.Count)];
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            if (!_moveComplete)
            {
                return ENodeStatus.Running;
            }
            return ENodeStatus.Success;
        }

        /// <summary>
        /// succ is ignored, so a failed move also counts as complete.
        /// </summary>
        private void MoveCompleteHandler(bool succ, params object[] values)
        {
            _moveComplete = true;
        }

        protected override void OnReset()
        {
            // Only the flag is reset. _lastNpcData survives, so the no-repeat rule holds across
            // runs.
            _moveComplete = false;
        }
    }
}

/*
 * Row component whose Start and SetData bodies are empty, so binding a rank list to it changes
 * nothing on screen.
 */
using UnityEngine;
using Zenlavio.Protocol;

namespace Zenlavio.Rank.View
{
    public class RankTemplate1 : MonoBehaviour
    { 



	    void Start ()
	    {
	    
	    }

        public void SetData(ClientRankList crl,ERankType type)
        {
            
        }

    }
}

/*
 * Lays out the chapter map. Each chapter in XunLongData.XunLongChapterDic fills one
 * ChapterTemplateView slot in enumeration order, and its progress text depends on whether its key
 * is below, equal to or above the proxy's current chapter ID.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.SearchDragonGetGold.Model;

namespace Zenlavio.SearchDragonGetGold.View
{
    public class SearchDragonMainView : MonoBehaviour
    {
        //章節點
        public List<ChapterTemplateView> chapterList;

        public void Init()
        {
            //set False First
            int i = 0, count = chapterList.Count;
            
            // All slots are hidden first, so any slot past the chapter count stays hidden;
            // chapters past the slot count are skipped.
            for (i = 0; i < count; i++) chapterList[i].gameObject.SetActive(false);

            var localDic = XunLongData.XunLongChapterDic.GetEnumerator();
            int clickIndex = 0;
            for (int j = 0, m = XunLongData.XunLongChapterDic.Count; j < m; j++)
            {
                if (localDic.MoveNext() && chapterList.Count > j)
                {
                    chapterList[j].gameObject.SetActive(true);

                    if (localDic.Current.Key < SearchDragonGetGoldProxy.instance.CurrSearchDragonID)
                    {
                        // Earlier chapters show "100". Every slot takes its ID, icon and name from
                        // the chapter's first step row.
                        chapterList[j].SetInfo(localDic.Current.Value[0].xunlongID, localDic.Current.Value[0].mapicon_2, localDic.Current.Value[0].nameWordId, (100).ToString(), false);
                    }
                    else if (localDic.Current.Key == SearchDragonGetGoldProxy.instance.CurrSearchDragonID)
                    {
                        // Counts completed steps. For example, step 3 of a 5-step chapter gives
                        // (3-1)/5 = 0.4, shown as "40"; step 0 gives 0.
                        float progress = SearchDragonGetGoldProxy.instance.CurrSearchDragonStep >= 1 ? (SearchDragonGetGoldProxy.instance.CurrSearchDragonStep - 1) * 1f / (XunLongData.XunLongChapterDic[SearchDragonGetGoldProxy.instance.CurrSearchDragonID].Count * 1f) : 0;
                        chapterList[j].SetInfo(localDic.Current.Value[0].xunlongID, localDic.Current.Value[0].mapicon_2, localDic.Current.Value[0].nameWordId, (progress * 100.0f).ToString(), false);
                    }
                    else if (localDic.Current.Key > SearchDragonGetGoldProxy.instance.CurrSearchDragonID)
                    {
                        // Later chapters show "0" and pass true as the last argument, where
                        // earlier and current chapters pass false.
                        chapterList[j].SetInfo(localDic.Current.Value[0].xunlongID, localDic.Current.Value[0].mapicon_2, localDic.Current.Value[0].nameWordId, (0).ToString(), true);
                    }
                }
            }
        }
    }

}

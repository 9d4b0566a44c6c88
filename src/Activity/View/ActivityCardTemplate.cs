/*
 * Fills one card entry in the activity panel from a card index and a reward. It sets a background,
 * shows the reward icon, and then branches on the card status that ActivityProxy reports for that
 * index. A bought card shows its daily prize text and either a receive button or a received label,
 * depending on whether today's prize was taken. A card that is not bought shows its shop price,
 * with a currency icon chosen by the SDK sign in the base config. Indexes 1 and 2 each get their
 * own detail text, and every per-card table in GameData is read with the same index.
 */
using System;

using UnityEngine;

using MDebug;

using GameBase.Language;

using Zenlavio.Activity.Model;
using Zenlavio.Activity.Controller;
using Zenlavio.Game.Model;
using Zenlavio.ChargeShop.Model;
using Zenlavio.RechargeShop.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.Game;

namespace Zenlavio.Activity.View
{
	public class ActivityCardTemplate : MonoBehaviour
	{
		public Transform cardIcon;

		public UILabel cardTitleLabel;
		public UILabel cardDescLabel;
		public GameObject cardReceiveBtn;
		public UILabel cardBtnLabel;
		public GameObject cardAlreadyReceivedLabel;

		public UISprite priceIconSprite;
		public UILabel costLabel;

		public UILabel detailLabel;

		public UITexture textBg;

		/// <summary>
		/// Created under cardIcon on the first SetData and reused afterwards, so later calls only
		/// swap its data.
		/// </summary>
		private GameResBigView bigView;

		internal void SetData(uint i, GameResData resData)
		{
			GameData gameData = GameData.GetGameData();
			CardStatusInfo cardStatus = ActivityProxy.instance.GetCardStatus(i);

			// Index 1 gets one background material and every other index gets the other;
			// MakePixelPerfect then resizes the texture widget to match.
			textBg.material = GameBase.ResMgr.ResMgr.instance.Load<Material>(i != 1 ? "texture/huodong_wuxianka_bg_m" : "texture/huodong_yueka_bg_m");
			textBg.MakePixelPerfect();

			if (bigView == null)
			{
				bigView = GameResUtil.GetBaseResBigView(cardIcon, true);
				bigView.isShowResDrop = true;
				bigView.isEnabledCollider = true;
			}
			bigView.GameResData = resData;

			// Index 2 sets its detail text here with the daily prize count, whatever the purchase
			// state. Index 1 sets its detail text inside the branches below.
			if (i == 2)
			{
				detailLabel.text = GameBase.Language.Language.GetLanguageById(137010010u, gameData.monthlyCardDailyPrizes[i].count);
			}

			// Title ids run on from the base id, so index 1 reads 137010002 and index 2 reads
			// 137010003.
			cardTitleLabel.text = GameBase.Language.Language.GetLanguageById(137010001u + i);

			// A null status is shown the same way as a card that is not bought.
			if (cardStatus != null && cardStatus.HasBoughtCard)
			{
				cardDescLabel.text = GameBase.Language.Language.GetLanguageById(137010007u, gameData.monthlyCardDailyPrizes[i].count); ;
				priceIconSprite.gameObject.SetActive(false);
				costLabel.gameObject.SetActive(false);
				// Exactly one of the button and the received label is active, decided by whether
				// today's prize was already taken.
				cardReceiveBtn.SetActive(! cardStatus.AlreadyReceivedToday);
				cardBtnLabel.text = GameBase.Language.Language.GetLanguageById(137010004u);
				cardAlreadyReceivedLabel.SetActive(cardStatus.AlreadyReceivedToday);

				if (cardStatus.AlreadyReceivedToday)
				{
					cardAlreadyReceivedLabel.transform.SetText(GameBase.Language.Language.GetLanguageById(137010013u));
				}

				if (i == 1)
				{
					detailLabel.text = GameBase.Language.Language.GetLanguageById(137010009u, cardStatus.RemainDays, gameData.monthlyCardDailyPrizes[i].count);
				}
			}
			else
			{
				// goodsInfo is dereferenced directly below, so a card that is not bought must have
				// shop goods for its index.
				RechargeShopGoodsInfo goodsInfo = ActivityProxy.instance.GetCardGoodsInfo(i);
				cardDescLabel.text = GameBase.Language.Language.GetLanguageById(137010006u, goodsInfo.goodGift);
				priceIconSprite.gameObject.SetActive(true);
				costLabel.gameObject.SetActive(true);
				// The price is an integer in hundredths. 600 passes the even-hundred test and
				// prints "6", while 648 fails it and is formatted with two decimals as "6.48".
				int atemp = (int)RechargeShopProxy.instance.GetCurrentPrice(goodsInfo, 1);
				if (atemp % 100 == 0)
				{
					costLabel.text = (atemp / 100).ToString();
				}
				else
				{
					costLabel.text = string.Format("{0:N2}", Convert.ToDecimal(atemp * 0.01f));
				}
				

				// A few SDK signs show a fixed icon from the main atlas. Any other sign falls to
				// the last branch, which uses the icon of the goods' base price resource.
				if (GameProxy.instance.baseConfigVO.sdkSign == 932 || GameProxy.instance.baseConfigVO.sdkSign == 1009 || GameProxy.instance.baseConfigVO.sdkSign == 1055)
				{
					priceIconSprite.atlas = UIMgr.instance.GetAtlas("main");
					priceIconSprite.spriteName = "zuanshiquan";
				}
				else if (GameProxy.instance.baseConfigVO.sdkSign == 1033 || GameProxy.instance.baseConfigVO.sdkSign == 1034 || GameProxy.instance.baseConfigVO.sdkSign == 1036 || GameProxy.instance.baseConfigVO.sdkSign == 1037 || GameProxy.instance.baseConfigVO.sdkSign == 1000)
				{
					priceIconSprite.atlas = UIMgr.instance.GetAtlas("main");
					priceIconSprite.spriteName = "currency_usd";
				}
				else
				{
					priceIconSprite.atlas = GameResUtil.GetGameResAtlas(goodsInfo.basePrice);
					priceIconSprite.spriteName = GameResUtil.GetGameResIcon(goodsInfo.basePrice);
				}

				// A card that is not bought always shows its button, with the label text cleared.
				cardReceiveBtn.SetActive(true);
				cardBtnLabel.text = string.Empty;
				cardAlreadyReceivedLabel.SetActive(false);

				if (i == 1)
				{
					detailLabel.text = GameBase.Language.Language.GetLanguageById(137010008u, gameData.cardEffectDays[i], gameData.monthlyCardDailyPrizes[i].count);
				}
			}
		}
	}
}

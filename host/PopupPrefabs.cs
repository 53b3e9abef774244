// The menu and end-of-run popups' prefabs as the project's prefab files would hold them: besides
// the inspector fields (filled with plain parts), the components a popup's code looks for on itself
// or its children, the store's items, the upgrade rows and the row prefabs the lists are built from.
using System;
using UnityEngine;

namespace GameHost
{
	public static class PopupPrefabs
	{
		static readonly string[] StoreItems = { "cherries1", "cherries2", "cherries3", "cherries4", "melons1", "melons2", "melons3", "melons4" };

		/// <summary>A prefab with the popup's component; parts adds what goes with it, then every field
		/// still unset is filled.</summary>
		static GameObject Prefab<T>(Kit kit, string name, Action<T> parts) where T : MonoBehaviour
		{
			return kit.Prefab(name, go => parts(go.GetComponent<T>()), typeof(T));
		}

		static T Part<T>(Kit kit, string name, Component parent) where T : Component
		{
			return kit.Part(name, parent.transform).AddComponent<T>();
		}

		/// <summary>The buttons slide in on opening and again when a popup opened from it closes.</summary>
		static void SlideIn(Component popup, params Component[] parts)
		{
			popup.gameObject.AddComponent<MenuAnimation>().objectsToAnimate = Array.ConvertAll(parts, p => p.gameObject);
		}

		public static GameObject MainMenu(Kit kit)
		{
			return Prefab<MainMenuPopup>(kit, "MainMenuPopup", menu =>
			{
				menu.lockedCount = Part<PulsingPopup>(kit, "lockedCount", menu);
				menu.lockedCountText = Part<CCText>(kit, "lockedCountText", menu.lockedCount);
				kit.Fill(menu);
				// Only the current hero's model is shown.
				foreach (GameObject bug in new[] { menu.bug1, menu.bug2, menu.bug3 }) bug.SetActive(false);
				SlideIn(menu, menu.buyFruitsButton.transform, menu.shareButton.transform, menu.settingsButton.transform, menu.goalsButton.transform, menu.statisticsButton.transform);
				Part<MelonsUpdate>(kit, "melons", menu);
			});
		}

		public static GameObject Settings(Kit kit)
		{
			return Prefab<SettingsMenuPopup>(kit, "SettingsMenuPopup", settings => Part<SoundOnOff>(kit, "soundButton", settings));
		}

		/// <summary>The summary: its goal rows' texts fade, the level-up sign waits hidden, the share
		/// button switches its icon.</summary>
		public static GameObject EndGame(Kit kit)
		{
			return Prefab<EndGamePopup>(kit, "EndGamePopup", end =>
			{
				SummaryGoals summary = end.gameObject.AddComponent<SummaryGoals>();
				kit.Fill(end);
				kit.Fill(summary);
				foreach (Goal goal in summary.currentGoalsScr)
					foreach (CCText text in new[] { goal.goalName, goal.goalDescrtiption }) text.gameObject.AddComponent<CCTextProperties>();
				end.lvlUpAnimation.AddComponent<LevelUpAnimation>();
				end.lvlUpAnimation.SetActive(false);
				end.shareButton.AddComponent<EndGameShareButton>();
			});
		}

		public static GameObject Goals(Kit kit)
		{
			return Prefab<GoalsPopup>(kit, "GoalsPopup", goals =>
			{
				kit.Fill(goals);
				SlideIn(goals, goals.currentGoalsScr);
			});
		}

		public static GameObject CompletedGoals(Kit kit)
		{
			return Prefab<CompletedGoalsPopup>(kit, "CompletedGoalsPopup", completed => completed.goalPrefab = kit.Prefab("Goal", typeof(Goal)));
		}

		/// <summary>The paid fruit packs and the rewarded video, one under the other on the scroller.</summary>
		public static GameObject Store(Kit kit)
		{
			return Prefab<StorePopup>(kit, "StorePopup", store =>
			{
				store.scroller = Part<VerticalScroller>(kit, "scroller", store);
				for (int i = 0; i < StoreItems.Length; i++)
				{
					FruitsBuyQuantity item = Part<FruitsBuyQuantity>(kit, StoreItems[i], store.scroller);
					item.id = StoreItems[i];
					item.transform.localPosition = new Vector3(0, -2 * i, 0);
				}
				FruitsBuyQuantity video = Part<FruitsBuyQuantity>(kit, "videoButton", store.scroller);
				video.id = "melonsRewardedVideo";
				video.transform.localPosition = new Vector3(0, -2 * StoreItems.Length, 0);
				video.gameObject.AddComponent<VideoButton>().scroller = store.scroller;
			});
		}

		/// <summary>One row per upgrade with five bar pieces, then the lightning; buy buttons and prices
		/// are named after the upgrade.</summary>
		public static GameObject Upgrades(Kit kit)
		{
			return Prefab<UpgradesPopup>(kit, "UpgradesPopup", upgrades =>
			{
				VerticalScroller scroller = Part<VerticalScroller>(kit, "scroller", upgrades);
				Component[] rows = new Component[global::Upgrades.UPGRADE_IDS.Length + 1];
				for (int i = 0; i < global::Upgrades.UPGRADE_IDS.Length; i++)
				{
					string id = global::Upgrades.UPGRADE_IDS[i];
					UpgradeGroup row = Part<UpgradeGroup>(kit, id, scroller);
					row.id = id;
					row.scroller = scroller;
					row.transform.localPosition = new Vector3(0, -2 * i, 0);
					row.buyButton = kit.Part(id + "Buy", row.transform);
					row.priceText = Part<CCText>(kit, id + "Price", row);
					row.bars = new UpgradeBarPiece[5];
					for (int b = 0; b < row.bars.Length; b++)
					{
						row.bars[b] = Part<UpgradeBarPiece>(kit, "bar" + b, row);
						kit.Fill(row.bars[b]);
						row.bars[b].enabledGo.SetActive(false);
					}
					row.maxIcon = kit.Part("maxIcon", row.transform);
					row.maxIcon.SetActive(false);
					row.requiredLevel = Part<CCText>(kit, "requiredLevel", row);
					row.requiredLevel.gameObject.SetActive(false);
					rows[i] = row;
				}
				UpgradeLightning lightning = Part<UpgradeLightning>(kit, "lightning", scroller);
				lightning.id = "lightning";
				lightning.scroller = scroller;
				lightning.transform.localPosition = new Vector3(0, -2 * rows.Length, 0);
				lightning.buyButton = kit.Part("lightningBuy", lightning.transform);
				lightning.priceText = Part<CCText>(kit, "lightningPrice", lightning);
				rows[rows.Length - 1] = lightning;
				SlideIn(upgrades, rows);
			});
		}

		public static GameObject Friends(Kit kit)
		{
			return Prefab<FriendsPopup>(kit, "FriendsPopup", friends => friends.friendHighscorePrefab = kit.Prefab("FriendHighscore", typeof(FriendHighscore)));
		}
	}
}

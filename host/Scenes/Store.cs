// Scene 2, "Store": the uGUI store (StoreMain) with its step tabs, the three toy canvases with their
// arrows, the power-up and gold-pack canvases, and TowerPurchase's nine toy buttons; billing is
// InAPPP's, among the objects that live across scenes. The older stores each get a scene of their
// own: "UIStoreV3" (uGUI) and "StoreUIv2" (IMGUI).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
	/// <summary>
	/// All three store builders read the gold-pack tables below for their prices or tier texts.
	/// </summary>
	public static class StoreScene
	{
		/// <summary>
		/// These are parallel arrays in which index k is one pack, so pack 0 is 60 coins for 0.99.
		/// </summary>
		static readonly string[] Packs = { "60", "180", "320", "600" };
		static readonly float[] PackPrices = { 0.99f, 2.99f, 4.99f, 9.99f };

		[Scene("Store")]
		static void Build(string sceneName)
		{
			// The camera sits at z -10 with no rotation, looking along +z.
			Kit.MainCamera(new Vector3(0, 0, -10), Vector3.zero, 5f);
			Canvas canvas = Kit.Canvas("Store Canvas");
			Transform c = canvas.transform;
			StoreMain store = canvas.gameObject.Add<StoreMain>();
			store.totalCurrency = Kit.Text(c, "Total Currency");
			store.description = Kit.Text(c, "Description");
			store.mainMenuButton = Kit.Button(c, "Main Menu", "Main Menu", b => store.MenuButtonPressed(b));
			store.activeStepImage = Kit.Sprite("Step Active");
			store.inactiveStepImage = Kit.Sprite("Step Inactive");
			store.TowerStep = Kit.Button(c, "TowerStep", "Toys", b => store.TowerStepPress(b));
			store.powerUpsStep = Kit.Button(c, "PowerUpsStep", "Power-ups", b => store.PowerUpsStepPress(b));
			store.CurrenciesStep = Kit.Button(c, "CurrenciesStep", "Gold", b => store.CurrenciesStepPress(b));
			// The step images are the step buttons' own Image components, not new ones.
			store.towerStepImage = store.TowerStep.image;
			store.powerUpStepImage = store.powerUpsStep.image;
			store.currenciesStepImage = store.CurrenciesStep.image;
			store.leftArrow = Kit.Button(c, "Left Arrow", "<", b => store.LeftArrowPressed(b));
			store.rightArrow = Kit.Button(c, "Right Arrow", ">", b => store.RightArrowPressed(b));

			// Three toy canvases of three toys each; the label is the toy's price.
			TowerPurchase toys = canvas.gameObject.Add<TowerPurchase>();
			// There is one canvas per page of three toys, and t holds their transforms in the same
			// order.
			store.towerCanvasSystem = new Canvas[3];
			for (int i = 0; i < 3; i++) store.towerCanvasSystem[i] = Kit.Canvas("Toys " + (i + 1), c);
			Transform[] t = Array.ConvertAll(store.towerCanvasSystem, x => x.transform);
			// The purchase methods go to Kit.Button directly as click handlers. Labels run from 50
			// to 450 in steps of 50 in this order.
			toys.Soldier = Kit.Button(t[0], "Soldier", "50", toys.PurchaseSoldier);
			toys.Penguin = Kit.Button(t[0], "Penguin", "100", toys.PurchasePenguin);
			toys.Teddy = Kit.Button(t[0], "Teddy", "150", toys.PurchaseTeddy);
			toys.Blocks = Kit.Button(t[1], "Blocks", "200", toys.PurchaseBlocks);
			toys.Firetruck = Kit.Button(t[1], "Firetruck", "250", toys.PurchaseFiretruck);
			toys.Robot = Kit.Button(t[1], "Robot", "300", toys.PurchaseRobot);
			toys.Helicopter = Kit.Button(t[2], "Helicopter", "350", toys.PurchaseHelicopter);
			toys.Unicorn = Kit.Button(t[2], "Unicorn", "400", toys.PurchaseUnicorn);
			toys.Lighthouse = Kit.Button(t[2], "Lighthouse", "450", toys.PurchaseLighthouse);

			store.powerUpCanvas = Kit.Canvas("Power-ups", c);
			Transform p = store.powerUpCanvas.transform;
			// Each power-up gets a buy button labelled with its price (30, 60 or 90) and a text
			// for its uses.
			store.freezePurchase = Kit.Button(p, "Freeze", "30", store.FreezePurchaseInitiate);
			store.freezeUsesText = Kit.Text(p, "Freeze Uses");
			store.flashlightPurchase = Kit.Button(p, "Flashlight", "60", store.FlashlightPurchaseInitiate);
			store.flashlightUsesText = Kit.Text(p, "Flashlight Uses");
			store.rewindPurchase = Kit.Button(p, "Rewind", "90", store.RewindPurchaseInitiate);
			store.rewindUsesText = Kit.Text(p, "Rewind Uses");

			store.IGCCanvas = Kit.Canvas("Gold Packs", c);
			Transform g = store.IGCCanvas.transform;
			// Pack k is labelled with Price(k), for example "$0.99" for IGC60.
			store.IGC60 = Kit.Button(g, "IGC60", Price(0), store.IGC60PurchaseInitiate);
			store.IGC180 = Kit.Button(g, "IGC180", Price(1), store.IGC180PurchaseInitiate);
			store.IGC320 = Kit.Button(g, "IGC320", Price(2), store.IGC320PurchaseInitiate);
			store.IGC600 = Kit.Button(g, "IGC600", Price(3), store.IGC600PurchaseInitiate);
		}

		/// <summary>
		/// InvariantCulture keeps the decimal point a dot in any locale, so PackPrices[3] gives
		/// "$9.99".
		/// </summary>
		static string Price(int pack) { return "$" + PackPrices[pack].ToString(System.Globalization.CultureInfo.InvariantCulture); }

		/// <summary>
		/// For example, PackName(1) gives "Gold Coins: 180!".
		/// </summary>
		static string PackName(int pack) { return "Gold Coins: " + Packs[pack] + "!"; }

		/// <summary>
		/// Substring(1) drops the "$" that Price adds before this adds its own, so PackText(0)
		/// gives "60 Gold Coin for $0.99".
		/// </summary>
		static string PackText(int pack) { return Packs[pack] + " Gold Coin for $" + Price(pack).Substring(1); }

		// UIStoreV3: four item buttons "img1".."img4" (a click shows the description), a buy button
		// under each that hands its item button to purchaseItem, and the shop switches.
		[Scene("UIStoreV3")]
		static void BuildV3(string sceneName)
		{
			Canvas canvas = Kit.Canvas("Store Canvas");
			Transform c = canvas.transform;
			UIStoreV3 store = canvas.gameObject.Add<UIStoreV3>();
			// Each array has four entries, indexed alongside the img1 to img4 buttons.
			store.shopItem = new Item[4];
			store.goldTiers = new Item[4];
			store.itemNames = new Text[4];
			store.itemPrices = new Text[4];
			store.itemImages = new Image[4];
			store.currencyItemImages = new Image[4];
			string[] art = { "Freeze", "Rewind", "Flashlight", "Flashlight" };
			for (int i = 0; i < 4; i++)
			{
				Button item = Kit.Button(c, "img" + (i + 1), null, store.changeDescription);
				item.image.sprite = Kit.Sprite(art[i]);
				store.itemImages[i] = item.image;
				store.itemNames[i] = Kit.Text(c, "name" + (i + 1));
				// item is declared inside the loop body, so each lambda captures its own button,
				// and buy k hands over img k.
				Button buy = Kit.Button(c, "buy" + (i + 1), "", _ => store.purchaseItem(item));
				// The price text is the buy button's own label.
				store.itemPrices[i] = buy.GetComponentInChildren<Text>();
				store.currencyItemImages[i] = Kit.Image(buy.transform, "Coin", Kit.Sprite("Coin"));
				// Gold tier k pairs PackName(k), PackPrices[k], PackText(k) and the sprite named
				// "Gold " plus Packs[k].
				store.goldTiers[i] = new Item(PackName(i), PackPrices[i], PackText(i), Kit.Sprite("Gold " + Packs[i]));
			}
			// The counter and both shop buttons share one handler, changeShop.
			Button counter = Kit.Button(c, "currencyCounter", "", store.changeShop);
			store.currencyAmount = counter.GetComponentInChildren<Text>();
			Kit.Button(c, "currencyButton", "Gold", store.changeShop);
			Kit.Button(c, "powerupsButton", "Power-ups", store.changeShop);
			Kit.Text(c, "description_txt");
			Kit.Button(c, "Back", "Back", _ => store.backToMenuButton());
		}

		// StoreUIv2: the IMGUI store; its buttons are named by their texture or price.
		[Scene("StoreUIv2")]
		static void BuildV2(string sceneName)
		{
			// The IMGUI store lives on a plain object with no canvas, and its art is set as
			// textures and a font.
			StoreUIv2 store = Kit.Obj("Store").Add<StoreUIv2>();
			store.backgroundTexture = Kit.Texture("Store Background");
			store.backButton = Kit.Texture("Back");
			store.currencyButton = Kit.Texture("Gold");
			store.powerupsButton = Kit.Texture("Power-ups");
			store.headerBar = Kit.Texture("Header Bar");
			store.Freeze = Kit.Texture("Freeze");
			store.Rewind = Kit.Texture("Rewind");
			store.Flashlight = Kit.Texture("Flashlight");
			store.FreezeLocked = Kit.Texture("Freeze Locked");
			store.RewindLocked = Kit.Texture("Rewind Locked");
			store.FlashlightLocked = Kit.Texture("Flashlight Locked");
			store.frameItem = Kit.Texture("Item Frame");
			store.frameItemBought = Kit.Texture("Item Frame Bought");
			store.frameIGC = Kit.Texture("Gold Frame");
			store.moneyCounter = Kit.Texture("Money Counter");
			store.Georgia = Kit.Font("Georgia");
			store.goldTiers = new GoldTierDescription[4];
			// Each tier gets the same text as UIStoreV3's tier k and the texture named for its
			// coin count.
			for (int i = 0; i < 4; i++)
				store.goldTiers[i] = new GoldTierDescription { description = PackText(i), image = Kit.Texture("Gold " + Packs[i]) };
		}
	}
}

// The stores: gold spent on power-ups and toys, gold packs refused by billing, and each store's own
// price rule at its boundary.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
	static string Gold(int coins, string commands)
	{
		// Writes the gold balance as a string preference under the Unibill key, then waits 0.1 s
		// before running the commands.
		return Game.Run("pref \"Unibill.balance.Gold Coin\" \"" + coins + "\"\nwait 0.1\n" + commands);
	}

	static decimal Balance() { return Unibiller.GetCurrencyBalance("Gold Coin"); }

	[Theory]
	[InlineData("Freeze", 30, "Flash Freeze")]
	[InlineData("Flashlight", 60, "Flashlight")]
	[InlineData("Rewind", 90, "Rewind")]
	public void PowerUpBoughtWithGoldInTheStore(string button, int price, string uses)
	{
		Game.Start("Store");
		Gold(100, "click " + button + "\nwait 0.1");

		// For Freeze, 100 - 30 = 70 coins remain.
		Assert.Equal(100 - price, Balance());
		Assert.Equal(1, PlayerPrefs.GetInt(uses));
		Assert.Equal("1", GameObject.Find(button + " Uses").GetComponent<Text>().text);
	}

	[Fact]
	public void ToyBoughtStaysBoughtAfterTheStoreReopens()
	{
		Game.Start("Store");
		// 51 coins buy the 50-coin soldier and leave 1. The store is then reopened to check that
		// the purchase stays.
		Gold(51, "click TowerStep\nclick Soldier\nload Store\nwait 0.1\nclick TowerStep");

		Assert.Equal(1, Balance());
		Assert.Equal(1, PlayerPrefs.GetInt("Soldier Purchased"));
		// The purchase is stored as "Soldier Purchased" and in StoreTowers, in the same comma and
		// slash format that TowerSelector reads.
		Assert.Equal("Soldier,/", PlayerPrefs.GetString("StoreTowers"));
		Button soldier = GameObject.Find("Soldier").GetComponent<Button>();
		// After reopening, the button is disabled and hidden with alpha 0.
		Assert.False(soldier.enabled);
		Assert.Equal(0f, soldier.GetComponent<CanvasGroup>().alpha);
	}

	[Fact]
	public void ToyNeedsMoreGoldThanItsPrice()
	{
		Game.Start("Store");
		// With exactly 50 coins the toy is refused: the balance stays, no key is written, and the
		// button still takes the click.
		string output = Gold(50, "click TowerStep\nclick Soldier");

		Assert.Equal(50, Balance());
		Assert.False(PlayerPrefs.HasKey("Soldier Purchased"));
		Assert.DoesNotContain("button Soldier", output);
	}

	[Theory]
	[InlineData("Store", "click CurrenciesStep\nclick IGC60")]
	[InlineData("UIStoreV3", "click currencyButton\nclick buy1")]
	[InlineData("StoreUIv2", "gui Money Counter\ngui $ 0.99")]
	public void GoldPackFailsAndAddsNoGold(string scene, string buy)
	{
		Game.Start(scene);
		string output = Gold(10, buy);

		Assert.Contains("Purchase failed: IGC60", output);
		Assert.Equal(10, Balance());
		Assert.Equal(0, Player.exceptionCount);
	}

	[Theory]
	[InlineData("Store", "click Freeze", "Flash Freeze", 29, 0)]
	[InlineData("Store", "click Freeze", "Flash Freeze", 30, 1)]
	[InlineData("StoreUIv2", "gui 30", "Flash Freeze", 29, 0)]
	[InlineData("StoreUIv2", "gui 30", "Flash Freeze", 30, 1)]
	[InlineData("UIStoreV3", "click buy1", "Flash Freeze Purchased", 29, 0)]
	[InlineData("UIStoreV3", "click buy1", "Flash Freeze Purchased", 30, 1)]
	public void FreezeIsRefusedOnlyWhenGoldIsShort(string scene, string buy, string count, int coins, int bought)
	{
		Game.Start(scene);
		Gold(coins, buy);

		// For example, 30 coins with one bought leave 30 - 30 = 0.
		Assert.Equal(coins - 30 * bought, Balance());
		Assert.Equal(bought, PlayerPrefs.GetInt(count));
		Assert.Equal(0, Player.exceptionCount);
	}
}

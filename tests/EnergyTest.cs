/*
 * Seeds saved energy and a charge start time before the scene starts, then checks how credit for
 * closed time, the recharge timer and the gem purchase show in the labels and counters.
 */
using System;
using UnityEngine;
using Xunit;

public class EnergyTest : GameTest {

	/// <summary>
	/// Sets the saved energy and a charge start lying the given number of seconds in the past, as
	/// if the app had been closed that long.
	/// </summary>
	static void Closed(int energy, int seconds) {
		PlayerData.energy = energy;
		PlayerData.energyChargeStartTime = DateTime.Now.AddSeconds(-seconds).ToString();
	}

	static bool On(string name) {
		return GameObject.Find(name) != null;
	}

	[Fact]
	public void ConsumingAFullBarStartsTheTimerAndTheViewsFollowTheEnergy() {
		Closed(5, 3600);
		Start();
		Assert.True(On("EnergyCounter4") && On("BuyEnergyButton") && !On("EnergyButton"));
		EnergyController.GetInstance().consumeEnergy();
		Do("wait 1");
		Assert.Equal("4", Text("EnergyLabel"));
		// A charge period of 1080 seconds minus the one second waited leaves 1079, shown as 17:59.
		Assert.Equal("17:59", Text("EnergyTimer"));
		Assert.True(On("EnergyCounter3") && !On("EnergyCounter4") && On("AddEnergyCounter3") && !On("AddEnergyCounter4"));
		PlayerData.energy = 7;
		// Above the five-unit bar the timer label shows the surplus, 7 minus 5, as +2.
		Assert.Equal("+2", Text("EnergyTimer"));
		Assert.True(On("AddEnergyCounter4") && !On("BuyEnergyButton") && On("EnergyButton"));
	}

	[Fact]
	public void ClosedTimeIsCreditedKeepingThePartialPeriodThenChargingGoesOn() {
		// 1680 s closed: one period of 1080 s is credited and 600 s of the next are kept
		Closed(2, 1680);
		Start();
		Assert.Equal(3, PlayerData.energy);
		// 1080 minus the 600 kept seconds leaves 480, less the time of the first frame.
		Assert.InRange(EnergyController.GetInstance().getChargeRemainingSeconds(), 470f, 481f);
		EnergyController.GetInstance().rechargeSec = 0.5f;
		Do("wait 1");
		Assert.Equal(5, PlayerData.energy);
	}

	[Fact]
	public void ClosedTimeFillsTheBarOnlyToFive() {
		// 100000 seconds would cover 92 periods, yet energy stops at five.
		Closed(1, 100000);
		Start();
		Assert.Equal(5, PlayerData.energy);
	}

	[Fact]
	public void BuyEnergyTakesAGemForFiveEnergyAndPopsTheView() {
		bool noGems = false;
		PurchaseController.OnPurchaseStoreNotEnoughGems += () => noGems = true;
		Start();
		Do("msg MenuController c_addView IAP", "send BuyEnergyButton OnClick");
		Assert.True(noGems);
		Assert.Equal("5", Text("EnergyLabel"));
		Assert.Equal(UIViewType.IAP, MenuController.GetInstance().GetTopView());
		Do("add gems 1", "send BuyEnergyButton OnClick");
		Assert.Equal("0", Text("GemsLabel"));
		// A gem purchase raises energy from 5 to 10, past the five at which charging stops.
		Assert.Equal("10", Text("EnergyLabel"));
		Assert.Empty(MenuController.GetInstance().ownedViews);
	}
}

using UnityEngine;

public class TopBarScript : MonoBehaviour
{
	private const float ENERGY_TWEEN_TIME = 1f;

	public GameObject btnBack;
	public GameObject levelComplete;	// set in the levels only
	public GameObject Store;
	public GameObject MainMenu;
	public GameObject CashCoinsPanel;
	public GameObject UICamera;
	public StoreScript storeScript;

	public TextMesh txtCash, txtCoins, txtEnergy;
	public GameObject energyBar;

	void OnEnable()
	{
		updateBars();
	}

	public void updateBars()
	{
		updateCashAndGems();
		UpdateEnergy();
	}

	public void updateCashAndGems()
	{
		txtCash.text = PreferenceManager.getPlayerCash().ToString();
		txtCoins.text = PreferenceManager.getPlayerCoins().ToString();
	}

	public void UpdateEnergy()
	{
		float percent = getEnergyPercent();
		txtEnergy.text = Mathf.FloorToInt(percent * EnergyHandler.MAX_ENERGY).ToString();
		if (energyBar != null)
			energyBar.transform.localScale = new Vector3(percent, 1, 1);
	}

	float getEnergyPercent()
	{
		if (EnergyHandler.Instance != null)
			return EnergyHandler.Instance.getEnergyInPercent();
		return PreferenceManager.getEnergy() / EnergyHandler.MAX_ENERGY;
	}

	// Spends a level's energy, runs the bar down, then starts the level from the store.
	public void tweenPlay()
	{
		Constants.isEnergyBarTweening = true;
		EnergyHandler.Instance.consumeEnergyForLevel();
		if (energyBar != null)
			LeanTween.scale(energyBar, new Vector3(getEnergyPercent(), 1, 1), ENERGY_TWEEN_TIME).setOnComplete(onPlayTweenDone).setUseEstimatedTime(true);
		else
			onPlayTweenDone();
	}

	void onPlayTweenDone()
	{
		UpdateEnergy();
		storeScript.startLevelCode();
	}

	// Opens the coin panel on the closest pack for the coins still needed.
	public void showGemsDirect(int gems)
	{
		openCashCoinsPanel(false, gems);
	}

	// Opens the cash panel on the closest pack for the cash still needed.
	public void showCashDirect(int cash)
	{
		openCashCoinsPanel(true, cash);
	}

	void openCashCoinsPanel(bool isCash, int amount)
	{
		Constants.CashSelected = isCash;
		if (Constants.Current_Scene != Constants.Android_Scene.CASHCOINPANEL)
		{
			Constants.prevScene = Constants.Current_Scene;
			Constants.Current_Scene = Constants.Android_Scene.CASHCOINPANEL;
		}
		btnBack.SetActive(true);
		CashCoinsPanel.SetActive(true);
		AdManager.showClosestOffer(!isCash, amount);
	}

	// The menu's store button.
	public void OnStorePressed()
	{
		Constants.StoreFromMenu = true;
		Constants.isStoreTutorial = true;
		Constants.Current_Scene = Constants.Android_Scene.STORE;
		MainMenu.SetActive(false);
		Store.SetActive(true);
	}
}

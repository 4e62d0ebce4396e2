using UnityEngine;

/// <summary>
/// A popup's buttons. The buy popups are told which attack they sell when they are opened.
/// </summary>
public class PopUp : MonoBehaviour
{
	public bool BuyPowerAttack;
	public bool BuyElectricAttack;

	public void OnButtonPress(string source)
	{
		switch (source)
		{
		case "Review":
			UserPrefs.hasRated = true;
			UserPrefs.Save();
			Application.OpenURL(Constants.ReviewURL);
			Close();
			break;
		case "Buy":
			Buy();
			break;
		case "Close":
			Close();
			break;
		}
	}

	// Paid in gems as ColorPicker.Apply pays for a colour.
	void Buy()
	{
		SingletonForScripts<SoundManager>.Instance.playGameEffectSound("Click");
		if (UserPrefs.Gems >= Constants.AttackChargePrice)
		{
			UserPrefs.Gems -= Constants.AttackChargePrice;
			if (BuyPowerAttack)
				UserPrefs.PowerAttack++;
			if (BuyElectricAttack)
				UserPrefs.ElectricAttack++;
			UserPrefs.Save();
			SingletonForScripts<GameManager>.Instance.SpecialAttackButtons();

			Instantiate(Resources.Load("UI/Purchase Successfully"));
			Close();
		}
		else
		{
			Instantiate(Resources.Load("UI/ShortOfCoins"));
		}
	}

	void Close()
	{
		Destroy(gameObject);
		SingletonForScripts<UIReferenceManager>.Instance.ShowHud();
	}
}

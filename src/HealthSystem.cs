/*
 * Shows a health bar and a row of point icons: the fill is current over total health, the first
 * CurrentPoints icons fade in and the rest fade out.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthSystem : MonoBehaviour {

	public Image HealthBarFillImage;
	public Image[] Points;

	void Start () {
	
	}
	
	public void SetReferanceHealth(float TotalHealth,float CurrentHealth, int TotalPoints, int CurrentPoints)
	{
		HealthBarFillImage.fillAmount = CurrentHealth/TotalHealth;
		
		for(int i=0; i< Points.Length;i++)
		{
			if(i < CurrentPoints)
			{
				Points[i].CrossFadeAlpha(1, 1, true);
			}
			else
			{
				Points[i].CrossFadeAlpha(0, 0.01f, true);
			}
		}
	}
}

/*
 * Each frame, copies the remaining power attack and electric attack counts from UserPrefs onto the
 * first Text under each enabled button. A positive count is shown as the number, zero gives a
 * blank label, and each flag decides whether its button is updated at all.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentPower : MonoBehaviour {
    public bool PowerAttack;
    public Button PowerAttackButton;
    public bool ElectricAttack;
    public Button ElectricAttackButton;

    // Update is called once per frame
    void Update ()
    {
        if (PowerAttack)
        {
            // A negative count fails this check, so the label keeps whatever text it last had.
            if (UserPrefs.PowerAttack >= 0)
            {
                if (UserPrefs.PowerAttack > 0)
                {
                    PowerAttackButton.GetComponentInChildren<Text>().text = UserPrefs.PowerAttack.ToString();
                }
                else
                {
                    PowerAttackButton.GetComponentInChildren<Text>().text = string.Empty;
                }
            }
        }

        if (ElectricAttack)
        {
            if (UserPrefs.ElectricAttack >= 0)
            {
                if (UserPrefs.ElectricAttack > 0)
                {
                    ElectricAttackButton.GetComponentInChildren<Text>().text = UserPrefs.ElectricAttack.ToString();
                }
                else
                {
                    ElectricAttackButton.GetComponentInChildren<Text>().text = string.Empty;
                }
            }
        }
    }
}

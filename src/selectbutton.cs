/*
 * Focuses buttonn and forces its selected highlight whenever this component is enabled or Hm is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class selectbutton : MonoBehaviour
{
    public Button buttonn;

    private void OnEnable()
    {
        buttonn.Select();
        buttonn.OnSelect(null);
    }

    public void Hm()
    {
        buttonn.Select();
        buttonn.OnSelect(null);
    }
}

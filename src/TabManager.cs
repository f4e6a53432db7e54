/*
 * Selects a default tab on start and hides or shows the left tab bar through its Animator's
 * IsHidden flag, adjusting the left toggle group so that hiding can clear every left toggle.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class TabManager : MonoBehaviour
{
    public GameObject leftTab = null;
    public GameObject rightTab = null;

    public ToggleGroup leftToggleGroup;
    public ToggleGroup rightToggleGroup;

    public Toggle defaultTab;

    public List<Toggle> leftTabToggle = new List<Toggle>();
    public List<Toggle> rightTabToggle = new List<Toggle>();

    BaseEventData baseEvent = null;

    void Start()
    {
        if (defaultTab != null)
        {
            // Simulates a pointer click so the default toggle reacts as if clicked, then marks it
            // selected.
            ExecuteEvents.Execute(defaultTab.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
            defaultTab.OnSelect(new PointerEventData(EventSystem.current));
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void HideLeftBar()
    {
        this.leftTab.GetComponent<Animator>().SetBool("IsHidden", true);
        // Must come before the loop, because without allowSwitchOff the group keeps its last
        // active toggle on.
        this.leftToggleGroup.allowSwitchOff = true;
        foreach (Toggle leftTab in this.leftTabToggle)
        {
            leftTab.isOn = false;
        }
    }

    public void ShowLeftBar()
    {
        this.leftToggleGroup.allowSwitchOff = false;
        this.leftTab.GetComponent<Animator>().SetBool("IsHidden", false);
    }

    /// <summary>
    /// Ignores the toggle turning off.
    /// </summary>
    public void ShowLeftBar(Toggle toggle)
    {
        if (toggle.isOn == true)
        {
            this.ShowLeftBar();
        }
    }
}

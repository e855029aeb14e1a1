/*
 * Drives the achievements screen. Setup wires the close and share buttons and subscribes to the UI
 * and data actions. UpdateUI should run before UpdateData, because it stores the three label
 * prefixes that UpdateData puts before the current tier, the next tier and the remaining count.
 */
using UnityEngine;

public class AchievementsController : Controller {

    /// <summary>
    /// Prefixes set by UpdateUI; while they are null, the string concatenation shows only the
    /// values.
    /// </summary>
    private string cl;
    private string nl;
    private string cn;

    public AchievementsController () : base() {

    }

    public override void Setup () {
        DisposeOnClick(FindInView("btnClose"));
        DoClick(FindInView("btnShare"), "DoShare");
        
        RegisterAction(Achevements.UPDATE_UI, "UpdateUI");
        RegisterAction(Achevements.UPDATE_DATA, "UpdateData");

        base.Setup ();
    }

    public void DoShare() {
        Utils.SetVisibility(FindInView("btnShare"), false);
        SendAction(Achevements.SHARE);
    }

    public void UpdateUI(string title, string _cl, string _nl, string _cn){
        Utils.SetText(GetViewContent(), title, false);
        cl = _cl;
        nl = _nl;
        cn = _cn;
    }

    public void UpdateData(TaskLevel[] tasks, Profile myProfile) {

        int value = myProfile.numTasks;
        TaskLevel current = tasks[tasks.Length - 1];
        TaskLevel next = tasks[tasks.Length - 1];

        int index = tasks.Length - 1;
        // Picks the first tier whose maxCups is at least the task count. For example, with maxCups
        // 5, 10, 20 and 7 tasks, index is 1 and next is index 2. Past every tier, current, next
        // and index all stay on the last tier.
        for (int i = 0; i < tasks.Length; i++) {
            if(value <= tasks[i].maxCups) {
                current = tasks[i];
                index = i;
                if(i < tasks.Length-1) {
                    next = tasks[i + 1];
                } else {
                    next = tasks[i];
                }
                break;
            }
        }

        GameObject texts = FindInView("texts");
        // Tasks still needed to pass the current tier. For example, 10 - 7 + 1 = 4. This goes
        // negative past the last tier, so it is clamped to 0.
        int rest = current.maxCups - value + 1;
        if(rest < 0){
            rest = 0;
        }
        Utils.SetText(texts.transform.GetChild (0).gameObject, cl+current.title, true);
        Utils.SetText(texts.transform.GetChild (1).gameObject, nl+next.title, true);
        Utils.SetText(texts.transform.GetChild (2).gameObject, cn+rest.ToString(), true);

        Utils.SetText(FindInView("cups"), myProfile.numTasks.ToString(), true);
        GameObject items = FindInView("items");
        for (int i = 0; i < items.transform.childCount; i++) {
            items.transform.GetChild(i).GetComponent<UnityEngine.UI.Image>().enabled = false;
        }
        items.transform.GetChild(index).GetComponent<UnityEngine.UI.Image>().enabled = true;
    }
}

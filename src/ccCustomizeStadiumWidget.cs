/*
 * Lets the player buy the stadium unlock with coins and choose its two custom colours from child
 * colour items. Awake restores both picks from the stored stadium code, wires two radio groups to
 * shared handlers and paints the scene stadium. Picks alternate between the groups: ColorTarget
 * names the one group whose choices are accepted, and it flips after each accepted choice. Slot 0
 * of SelectedItems drives the trim colour and slot 1 the background, both for the preview in
 * refreshStadium and in Save, which encodes them into one selection code.
 */
using System.Collections.Generic;

using UnityEngine;

using Parse;

/// <summary>
/// Customize stadium widget.
/// </summary>
public class ccCustomizeStadiumWidget : ccCustomizeItemWidget {

    public GameObject LockedContainer;

    public ccTransformBase[] HideAnimations;
    public ccTransformBase[] ShowAnimations;

    public ccRadioButtonGroup[] RadioButtonGroups;

    public Color SelectedColor_Base;
    public Color SelectedColor_Tint;

    public ccStadium Stadium;
    public UILabel CostLabel;

    public ccCustomizeColourItem[] SelectedItems { get; private set; }

    public bool IsUnlocked { get; private set; }

    public bool ToggleTarget { get; private set; }
    public int ColorTarget { get; private set; }

    public void Awake() {
        IsUnlocked = ccCustomizer.IsUnlocked(ccCustomizationType.Stadium);

        ccUtils.SetVisibility(LockedContainer, !IsUnlocked);

        // Group 1 is the first target, so the first accepted pick sets slot 1, the next slot 0,
        // and so on.
        ColorTarget = 1;

        SelectedItems = new ccCustomizeColourItem[2];
        int selectedIndex = ccCustomizer.GetSelected(ccCustomizationType.Stadium);

        // selectedIndex is -1 when no stadium selection has been saved.
        int[] colorType = ccStadium.GetCustomColorIndexes(selectedIndex);

        ccCustomizeColourItem[] allItems = GetComponentsInChildren<ccCustomizeColourItem>();

        // When several items share a stored type, the last one wins. If both stored types are
        // equal, one item fills both slots and ends with the tint colour.
        for (int i = 0, l = allItems.Length; i < l; i++) {
            for (int j = 0; j < 2; j++) {
                if (allItems[i].ColorType == colorType[j]) {
                    SelectedItems[j] = allItems[i];
                    SelectedItems[j].IsSelected = true;
                    SelectedItems[j].Color = j == 0 ? SelectedColor_Base : SelectedColor_Tint;

                    ccRadioButton selectedButton = SelectedItems[j].GetComponent<ccRadioButton>();

                    RadioButtonGroups[j].InitialButton = selectedButton;
                }
            }
        }

        // Group 0 edits slot 0 and group 1 edits slot 1.
        RadioButtonGroups[0].PreSelectionChanged += (args) => {
            handlePreSelectionChanged(0, args);
        };

        RadioButtonGroups[1].PreSelectionChanged += (args) => {
            handlePreSelectionChanged(1, args);
        };

        RadioButtonGroups[0].SelectionChanged += (button) => {
            handleSelectionChanged(0, button);
        };

        RadioButtonGroups[1].SelectionChanged += (button) => {
            handleSelectionChanged(1, button);
        };

        ccProfile.Current.CoinsChanged += (c) => {
            refreshCostLabel();
        };

        refreshCostLabel();

        Stadium = FindObjectOfType<ccStadium>();
        // The preview shows the stadium without its crowd and with tinting on.
        Stadium.IsCrowdEnabled = false;
        Stadium.IsTintEnabled = true;

        refreshStadium();
    }

    public void Update() {
        if (ToggleTarget) {
            ColorTarget = (ColorTarget + 1) % 2;
            ToggleTarget = false;
        }
    }

    public void HandleUnlock() {
        int cost = ccCustomizer.GetCost(ccCustomizationType.Stadium);
        int coins = ccProfile.Current.Coins;

        // If affordable, persist the unlock, deduct and save the coins, hide the lock overlay and
        // log the event; otherwise open the purchase widget.
        if (cost <= coins) {
            ccCustomizer.Unlock(ccCustomizationType.Stadium);
            ccProfile.Current.SpendCoins(cost);
            ccProfile.Save();

            IsUnlocked = true;

            ccUtils.Hide(LockedContainer);

            log("Stadium");
        } else {
            ccIapWidget iap = FindObjectOfType<ccIapWidget>();
            iap.Show();
        }
    }

    public override void Save() {
        int trimIndex = 0;
        int bgIndex = 0;

        // An empty slot is saved as colour type 0.
        if (SelectedItems[0] != null) {
            trimIndex = SelectedItems[0].ColorType;
        }
        if (SelectedItems[1] != null) {
            bgIndex = SelectedItems[1].ColorType;
        }

        int code = ccStadium.GetCustomColorsCode(trimIndex, bgIndex);

        ccCustomizer.Select(ccCustomizationType.Stadium, code);
    }

    public override void PlayCameraIn() {
        for (int i = ShowAnimations.Length, j = 0; j < i; j++) {
            ShowAnimations[j].Play(true);
        }
    }

    public override void PlayCameraOut() {
        for (int i = HideAnimations.Length, j = 0; j < i; j++) {
            HideAnimations[j].Play(true);
        }
    }

    #region Helpers

    private void handlePreSelectionChanged(int i, ccRadioButtonGroupPreviewArgs args) {
        // Picks in the non-target group are cancelled before they apply.
        if (ColorTarget != i) {
            args.CancelSelect();
        }
    }

    private void handleSelectionChanged(int i, ccRadioButton selectedButton) {
        // While locked, or for the non-target group, the pick leaves SelectedItems unchanged.
        if (!IsUnlocked || ColorTarget != i) {
            return;
        }

        ccCustomizeColourItem newSelectedItem = selectedButton.GetComponent<ccCustomizeColourItem>();

        if (SelectedItems[i] != null) {
            int otherIndex = (i + 1) % 2;

            // If both slots held the same colour type, the old item stays selected and takes back
            // the other slot's colour; otherwise it is deselected.
            if (SelectedItems[otherIndex] != null &&
                SelectedItems[otherIndex].ColorType == SelectedItems[i].ColorType) {
                SelectedItems[otherIndex].Color = otherIndex == 0 ? SelectedColor_Base : SelectedColor_Tint;
            } else {
                SelectedItems[i].IsSelected = false;
            }
            SelectedItems[i] = null;
        }

        SelectedItems[i] = newSelectedItem;
        SelectedItems[i].IsSelected = true;

        SelectedItems[i].Color = i == 0 ? SelectedColor_Base : SelectedColor_Tint;

        refreshStadium();

        // Update flips ColorTarget on the next frame, so handlers still running this frame see the
        // current target.
        ToggleTarget = true;
    }

    private void refreshStadium() {
        int trimType = 0;
        int bgType = 0;

        if (SelectedItems[0] != null) {
            trimType = SelectedItems[0].ColorType;
        }
        if (SelectedItems[1] != null) {
            bgType = SelectedItems[1].ColorType;
        }

        Stadium.SetCustomColors(trimType, bgType);
    }

    private void refreshCostLabel() {
        int cost = ccCustomizer.GetCost(ccCustomizationType.Stadium);
        int coins = ccProfile.Current.Coins;

        // "#,###" adds group separators, so 250000 shows as 250,000; the label turns red when
        // coins fall short of the cost.
        CostLabel.text = cost.ToString("#,###");
        CostLabel.color = cost <= coins ? Color.white : Color.red;
    }

    #endregion

    #region Analytics

    private void log(string name) {
        Dictionary<string, string> dimensions = new Dictionary<string, string>() {
			{ "Type", name }
		};

        ParseAnalytics.TrackEventAsync("Customization Unlocked", dimensions);
    }

    #endregion

}

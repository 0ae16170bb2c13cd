using UnityEngine;
using BayatGames.SaveGameFree;

/// <summary>
/// No purchase is made in the game; the store only shows its offer.
/// </summary>
public class InAppStore : MonoBehaviour
{
    public GameObject specialOfferDialog;

    /// <summary>
    /// Offers the special package to a player who ran short, unless infinite hearts are owned.
    /// </summary>
    public void SpecialOfferPotential()
    {
        if (!SaveGame.Load<bool>("infinite_heart", false))
            specialOfferDialog.SetActive(true);
    }

    public void OnSpecialOfferDialogCloseButtonClick()
    {
        specialOfferDialog.SetActive(false);
    }
}

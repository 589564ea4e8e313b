/*
 * Puts the item shown in the shop into the player slot currently selected when the use button is
 * released. The slot's type chooses both the PropsController index and the cowboy call. Normal
 * weapons use primary indexes 0 and 1 and special weapons index 2, and all three replace the
 * cowboy's primary weapon, while bombs use secondary indexes 0 and 1 and replace its secondary
 * weapon. On the hat and rider tabs it swaps the cowboy's worn item when the shown item differs,
 * and it ends by setting the flag for showing the weapon on the cowboy.
 */
using UnityEngine;

public class ButtonUseBehaviour : MonoBehaviour {

    public CowboyBehaviour cowboy;

    public LevelHeartBehaviour heartCowboy;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTouchExit()
    {
        /* Change the tab to the tab that selected item is */
        ShopController.tabToGo = ShopController.tabClicked;

        // If slot is selected
        if (PlayerBehaviour.selectSlot != null)
        {
            // With no selected slot nothing is placed, and a slot type outside these five cases
            // matches nothing.
            switch (PlayerBehaviour.selectSlot.TypeSlot)
            {
                case TypeSlotPlayer.NormalWeapon1:
                    // The displayed item itself is stored and put in the slot, while the cowboy
                    // gets a new instance built from the same catalogue index.
                    PropsController.SetPrimaryWeapon(0, ShopController.itemDisplay);
                    // Update the weapon
                    PlayerBehaviour.selectSlot.empty = false;
                    PlayerBehaviour.selectSlot.SetItem(ShopController.itemDisplay, ShopController.indexItemDisplay);
                    cowboy.ChangePrimaryWeapon(PropsController.InstantiateNormalWeapon(ShopController.indexItemDisplay));
                    break;

                case TypeSlotPlayer.NormalWeapon2:
                    PropsController.SetPrimaryWeapon(1, ShopController.itemDisplay);

                    // Update the weapon
                    PlayerBehaviour.selectSlot.empty = false;
                    PlayerBehaviour.selectSlot.SetItem(ShopController.itemDisplay, ShopController.indexItemDisplay);

                    cowboy.ChangePrimaryWeapon(PropsController.InstantiateNormalWeapon(ShopController.indexItemDisplay));
                    break;

                case TypeSlotPlayer.SpecialWeapon:
                    PropsController.SetPrimaryWeapon(2, ShopController.itemDisplay);

                    // Update the weapon
                    PlayerBehaviour.selectSlot.empty = false;
                    PlayerBehaviour.selectSlot.SetItem(ShopController.itemDisplay, ShopController.indexItemDisplay);

                    // Special weapons are built from the special list but still go through the
                    // cowboy's primary weapon call.
                    cowboy.ChangePrimaryWeapon(PropsController.InstantiateSpecialWeapon(ShopController.indexItemDisplay));
                    break;

                case TypeSlotPlayer.Bomb1:
                    PropsController.SetSecondaryWeapon(0, ShopController.itemDisplay);
                    // Update the weapon
                    PlayerBehaviour.selectSlot.empty = false;
                    PlayerBehaviour.selectSlot.SetItem(ShopController.itemDisplay, ShopController.indexItemDisplay);

                    // Bomb slots are built from the consumable list and go through the cowboy's
                    // secondary weapon call.
                    cowboy.ChangeSecondaryWeapon(PropsController.InstantiateConsumableWeapon(ShopController.indexItemDisplay));
                    break;

                case TypeSlotPlayer.Bomb2:
                    PropsController.SetSecondaryWeapon(1, ShopController.itemDisplay);
                    // Update the weapon
                    PlayerBehaviour.selectSlot.empty = false;
                    PlayerBehaviour.selectSlot.SetItem(ShopController.itemDisplay, ShopController.indexItemDisplay);

                    cowboy.ChangeSecondaryWeapon(PropsController.InstantiateConsumableWeapon(ShopController.indexItemDisplay));
                    break;
            }
        }


        /* If click in hat tab */
        if (ShopController.tabClicked == TabCategory.HATS)
        {
            /* Just use item IF the item shown isn't the current item */
            if (PropsController.GetCurrentHat(true).GetComponent<PropsBehaviour>().propName != ShopController.itemDisplay.propName)
            {
                /* Destroy the old one */
                HatBehaviour old = cowboy.GetComponentInChildren<HatBehaviour>();
                // The old hat is destroyed first, then the displayed item is registered, worn and
                // followed by a heart refresh.
                if (old != null)
                {
                    GameObject.Destroy(old.gameObject);
                }

                /* Instantiate the new hat on player */
                PropsController.SetCurrentHat(ShopController.itemDisplay);
                cowboy.WearingHat(PropsController.GetCurrentHat(true));
                heartCowboy.RefreshHeart();
            }
        }


        /* If click in rider tab */
        if (ShopController.tabClicked == TabCategory.RIDERS)
        {
            /* Just use item IF the item shown isn't the current item */
            if (PropsController.GetCurrentRider(true).GetComponent<PropsBehaviour>().propName != ShopController.itemDisplay.propName)
            {
                /* Destroy the old one */
                RiderBehaviour old = cowboy.GetComponentInChildren<RiderBehaviour>();
                // Same swap as for hats, applied to the rider and MountRider.
                if (old != null)
                {
                    GameObject.Destroy(old.gameObject);
                }

                /* Instantiate the new rider on player */
                PropsController.SetCurrentRider(ShopController.itemDisplay);
                cowboy.MountRider(PropsController.GetCurrentRider(true));
                heartCowboy.RefreshHeart();
            }
        }




        /* Control the prop display */
        ShopController.displayWeaponInCowboy = true;
    }
}

/*
 * Equips the item shown in the shop when its button is released. For normal weapons and bombs it
 * finds the first free slot of that kind, preferring slot 1, and places the catalogue item there:
 * it stores the item in PropsController, records it on the shop and shows it in the player slot.
 * If both slots of that kind are full, it fills the two choice slots with the items already
 * equipped and opens a pop-up instead. Special weapons always go into the player slot that is
 * currently selected. On the hat and rider tabs it swaps the cowboy's worn item when the shown
 * item differs, and every path ends by storing the clicked tab as the tab to go to.
 */
using UnityEngine;

public class ButtonEquipBehaviour : MonoBehaviour {

    /// <summary>
    /// shopController's current weapon and bomb fields are read to find free slots and written when
    /// an item is placed, and slotChoice1 and slotChoice2 are the pop-up's two choice slots.
    /// </summary>
    public ShopController shopController;
    public CowboyBehaviour cowboy;
    public LevelHeartBehaviour heartCowboy;
    public ButtonAnimation popUpChoiceSlot;
    public SlotItemChoiceBehaviour slotChoice1;
    public SlotItemChoiceBehaviour slotChoice2;
    public PlayerBehaviour playerBehaviour;

    void Start()
    {

    }

    void Update()
    {

    }

    void OnTouchExit()
    {
        // A null entry means the shop has nothing equipped in that position, and these four values
        // drive the free-slot search below.
        WeaponBase weapon1 = shopController.currentNormalWeapon1;
        WeaponBase weapon2 = shopController.currentNormalWeapon2;
        WeaponBase bomb1 = shopController.currentBomb1;
        WeaponBase bomb2 = shopController.currentBomb2;

        /* Selecting the slot empty */
        SlotPlayerBehaviour primarySlotEmpty = null;
        // Slot 1 wins over slot 2. For example, weapon1 set and weapon2 null picks secundaryGun,
        // and with both set the variable stays null and the choice pop-up runs.
        if (weapon1 == null)
        {
            primarySlotEmpty = playerBehaviour.primaryGun;
        }
        else if (weapon2 == null)
        {
            primarySlotEmpty = playerBehaviour.secundaryGun;
        }
        else
        {
            primarySlotEmpty = null;
        }

        // Same search for bombs, bomb1 checked before bomb2.
        SlotPlayerBehaviour seconSlotEmpty = null;
        if (bomb1 == null)
        {
            seconSlotEmpty = playerBehaviour.bomb1;
        }
        else if (bomb2 == null)
        {
            seconSlotEmpty = playerBehaviour.bomb2;
        }
        else
        {
            seconSlotEmpty = null;
        }

        // With no displayed item, no weapon or bomb is placed.
        if (ShopController.itemDisplay != null)
        {
            switch (ShopController.itemDisplay.type)
            {
                case PropType.PROP_NORMALWEAPON:
                    if (primarySlotEmpty != null)
                    {
                        // The catalogue's item is stored, tracked by the shop and shown in the slot;
                        // only the cowboy gets a new object of it.
                        PropsBehaviour propWeapon = PropsController.GetPropsOfType(PropType.PROP_NORMALWEAPON)[ShopController.indexItemDisplay];

                        // The slot's TypeSlot picks the PropsController primary index:
                        // NormalWeapon1 stores at 0 and NormalWeapon2 at 1, while index 2 is kept
                        // for special weapons below.
                        if (primarySlotEmpty.TypeSlot == TypeSlotPlayer.NormalWeapon1)
                        {
                            PropsController.SetPrimaryWeapon(0, propWeapon);
                            shopController.currentNormalWeapon1 = propWeapon.GetComponent<WeaponBase>();
                            cowboy.ChangePrimaryWeapon(PropsController.InstantiateNormalWeapon(ShopController.indexItemDisplay));
                        }
                        else if (primarySlotEmpty.TypeSlot == TypeSlotPlayer.NormalWeapon2)
                        {
                            PropsController.SetPrimaryWeapon(1, propWeapon);
                            shopController.currentNormalWeapon2 = propWeapon.GetComponent<WeaponBase>();
                            cowboy.ChangePrimaryWeapon(PropsController.InstantiateNormalWeapon(ShopController.indexItemDisplay));
                        }

                        // Update the weapon
                        primarySlotEmpty.empty = false;
                        primarySlotEmpty.SetItem(propWeapon, ShopController.indexItemDisplay);
                    }
                    else
                    {
                        /* Show in display to user select witch slot. */
                        popUpChoiceSlot.ShowButton();

                        // The same two choice slots also serve the bomb pop-up, so their types are
                        // set again each time before use.
                        slotChoice1.TypeSlot = TypeSlotPlayer.NormalWeapon1;
                        slotChoice2.TypeSlot = TypeSlotPlayer.NormalWeapon2;

                        // Turn the item non empty
                        slotChoice1.empty = false;
                        slotChoice2.empty = false;

                        // Set the prop
                        slotChoice1.SetItem(weapon1.GetComponent<PropsBehaviour>());
                        // Both current weapons are non-null here, because primarySlotEmpty is null
                        // only when weapon1 and weapon2 are both set.
                        slotChoice2.SetItem(weapon2.GetComponent<PropsBehaviour>());

                        // The pop-up starts with the first choice slot as the current choice.
                        ShopController.currentSlotChoice = slotChoice1;
                    }
                    
                    break;

                case PropType.PROP_SPECIALWEAPON:

                    PropsBehaviour propSpecial = PropsController.GetPropsOfType(PropType.PROP_SPECIALWEAPON)[ShopController.indexItemDisplay];
                    // Special weapons take primary index 2 with no free-slot search, and the item
                    // goes into whatever PlayerBehaviour.selectSlot currently holds.
                    PropsController.SetPrimaryWeapon(2, propSpecial);

                    // Update the weapon
                    // Turn the item non empty
                    PlayerBehaviour.selectSlot.empty = false;
                    PlayerBehaviour.selectSlot.SetItem(propSpecial, ShopController.indexItemDisplay);

                    cowboy.ChangePrimaryWeapon(PropsController.InstantiateSpecialWeapon(ShopController.indexItemDisplay));
                    shopController.currentSpecialWeapon = propSpecial.GetComponent<WeaponBase>();
                    break;

                case PropType.PROP_CONSUMWEAPON:

                    // Bombs are stored at secondary index 0 or 1 by the same slot-1-first rule as
                    // weapons.
                    if (seconSlotEmpty != null)
                    {
                        // Get the prop
                        PropsBehaviour propBomb = PropsController.GetPropsOfType(PropType.PROP_CONSUMWEAPON)[ShopController.indexItemDisplay];

                        if (seconSlotEmpty.TypeSlot == TypeSlotPlayer.Bomb1)
                        {
                            PropsController.SetSecondaryWeapon(0, propBomb);
                            shopController.currentBomb1 = propBomb.GetComponent<WeaponBase>();
                        }
                        else if (seconSlotEmpty.TypeSlot == TypeSlotPlayer.Bomb2)
                        {
                            PropsController.SetSecondaryWeapon(1, propBomb);
                            shopController.currentBomb2 = propBomb.GetComponent<WeaponBase>();
                        }

                        // Set the totalItems
                        seconSlotEmpty.empty = false;
                        seconSlotEmpty.SetItem(propBomb, ShopController.indexItemDisplay);
                        // The slot's item count is set from the prop's GetQuantity after SetItem
                        // has placed the prop.
                        seconSlotEmpty.totalItens = propBomb.GetQuantity();
                    }
                    else
                    {
                        /* Show in display to user select witch slot. */
                        popUpChoiceSlot.ShowButton();

                        // Same pop-up as for weapons, now typed for the two bomb slots; bomb1 and
                        // bomb2 are both non-null on this path.
                        slotChoice1.TypeSlot = TypeSlotPlayer.Bomb1;
                        slotChoice2.TypeSlot = TypeSlotPlayer.Bomb2;

                        // Turn the item non empty
                        slotChoice1.empty = false;
                        slotChoice2.empty = false;

                        // Set the prop
                        slotChoice1.SetItem(bomb1.GetComponent<PropsBehaviour>());
                        slotChoice2.SetItem(bomb2.GetComponent<PropsBehaviour>());

                        ShopController.currentSlotChoice = slotChoice1;
                    }

                    break;
            }
        }


        /* If click in hat tab */
        if(ShopController.tabClicked == TabCategory.HATS)
        {
            /* Just use item IF the item shown isn't the current item */
            if(PropsController.GetCurrentHat(true).GetComponent<PropsBehaviour>().propName != ShopController.itemDisplay.propName)
            {
                /* Destroy the old one */
                HatBehaviour old = cowboy.GetComponentInChildren<HatBehaviour>();
                // The hat found under the cowboy is destroyed before the new one is worn, so the
                // old one does not stay beside it.
                if(old != null)
                {
                    GameObject.Destroy(old.gameObject);
                }

                /* Instantiate the new hat on player */
                PropsBehaviour hat = PropsController.GetPropsOfType(PropType.PROP_HAT)[ShopController.indexItemDisplay];
                // The hat is registered with PropsController before GetCurrentHat(true) is read
                // for the cowboy, and the hearts are refreshed only after the new hat is on.
                PropsController.SetCurrentHat(hat);
                cowboy.WearingHat(PropsController.GetCurrentHat(true));
                heartCowboy.RefreshHeart();


                // The shop records the catalogue prop's HatBehaviour, and the slot currently
                // selected in the shop is updated with the hat and its index.
                shopController.currentHat = hat.GetComponent<HatBehaviour>();

                // Update the slot
                ShopController.currentSlotSelected.SetItem(hat, ShopController.indexItemDisplay);
            }
        }


        /* If click in riders tab */
        if(ShopController.tabClicked == TabCategory.RIDERS)
        {
            /* Just use item IF the item shown isn't the current item */
            if(PropsController.GetCurrentRider(true).GetComponent<PropsBehaviour>().propName != ShopController.itemDisplay.propName)
            {
                /* Destroy the old one */
                RiderBehaviour old = cowboy.GetComponentInChildren<RiderBehaviour>();
                // Same replacement as for hats: the old rider is destroyed, the new one is
                // registered and mounted, the hearts are refreshed, and the shop and selected slot
                // are updated.
                if(old != null)
                {
                    GameObject.Destroy(old.gameObject);
                }

                /* Instantiate the new rider on player */
                PropsBehaviour rider = PropsController.GetPropsOfType(PropType.PROP_RIDER)[ShopController.indexItemDisplay];
                PropsController.SetCurrentRider(rider);
                cowboy.MountRider(PropsController.GetCurrentRider(true));
                heartCowboy.RefreshHeart();

                shopController.currentRider = rider.GetComponent<RiderBehaviour>();

                // Update the slot
                ShopController.currentSlotSelected.SetItem(rider, ShopController.indexItemDisplay);
            }
        }

        // This runs on every path, so tabToGo follows the clicked tab whether or not anything was
        // equipped.
        ShopController.tabToGo = ShopController.tabClicked;
    }
}

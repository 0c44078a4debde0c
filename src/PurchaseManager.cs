/*
 * Names store SKUs, starts purchases through SmartIAP and records owned items as PlayerPrefs flags
 * keyed by SKU. A world pack SKU is the prefix, the world number and the suffix; world 2 gives
 * "twinz_w2_lvlpack". UserPurchasedItem marks an item as owned, expands value packs into the items
 * they contain and raises events for listeners.
 */
using System;
using UnityEngine;

using UnityEngine.Advertisements;


public class PurchaseManager  {

    public static bool billingSupported = false;
    public static bool shopAvailable = false;
    public static bool itemsAvailable = false;

    public static event UserPurchasedRemoveAdsDelegate UserPurchasedRemoveAds;
    public static event UserPurchaseCompleteDelegate UserPurchaseComplete;
    

    public static string SKU_REMOVEADS = "twinz_remove_ads";
    public static string SKU_WORLDPACK_PREFIX = "twinz_w";
    public static string SKU_WORLDPACK_SUFFIX = "_lvlpack";
    public static String SKU_VALUEPACK1 = "twinz_value_pack";
    public static String SKU_VALUEPACK2 = "twinz_value_pack_2";

    public static string shop = "shop";

    /// <summary>
    /// Only world packs 1 and 2 are named; any other SKU yields "Invalid SKU".
    /// </summary>
    public static string nameFromSku (string sku){
        if(sku.Equals(SKU_REMOVEADS))
        {
            return LocalizationManager.GetString("RemoveAds2");
        } 
        else if (sku == SKU_WORLDPACK_PREFIX + 1 + SKU_WORLDPACK_SUFFIX)
        {
            return LocalizationManager.GetString("UnlockW1");
        }
        else if (sku == SKU_WORLDPACK_PREFIX + 2 + SKU_WORLDPACK_SUFFIX)
        {
            return LocalizationManager.GetString("UnlockW2");
        }
        else if (sku == SKU_VALUEPACK1)
        {
            return LocalizationManager.GetString("UnlockVP1");
        }
        else if (sku == SKU_VALUEPACK2)
        {
            return LocalizationManager.GetString("UnlockVP2");
        }
        return "Invalid SKU";
    }

    static bool HasPurchasedItem(string sku)
    {
        // A missing key reads as 0, so an unknown SKU counts as not purchased.
        return PlayerPrefs.GetInt(sku) == 1;
    }

    public static void UserPurchasedItem(String sku)
    {
        // A SKU that is already owned changes nothing and raises no events, so repeated callbacks
        // are harmless.
        if (!HasPurchasedItem(sku))
        {
            PlayerPrefs.SetInt(sku, 1);
            if(sku.Equals( SKU_VALUEPACK1))
            {
                // Value pack 1 grants both world packs and ad removal; value pack 2 grants world 2
                // and ad removal.
                PlayerPrefs.SetInt(SKU_WORLDPACK_PREFIX + 1 + SKU_WORLDPACK_SUFFIX, 1);
                PlayerPrefs.SetInt(SKU_WORLDPACK_PREFIX + 2 + SKU_WORLDPACK_SUFFIX, 1);
                PlayerPrefs.SetInt(SKU_REMOVEADS, 1);
            }
            else if(sku.Equals(SKU_VALUEPACK2))
            {
                PlayerPrefs.SetInt(SKU_WORLDPACK_PREFIX + 2 + SKU_WORLDPACK_SUFFIX, 1);
                PlayerPrefs.SetInt(SKU_REMOVEADS, 1);
            }
            else if(sku.Equals(SKU_REMOVEADS))
            {
                // The remove-ads event fires only for the direct remove-ads SKU, not for value
                // packs that include ad removal.
                if(UserPurchasedRemoveAds != null)
                {
                    UserPurchasedRemoveAds(true);
                }

            }

            if(UserPurchaseComplete != null)
            {
                UserPurchaseComplete(true);
            }
        }
    }

    public static bool HasPurchasedWorldLevelPack(int worldNumber)
    {
        return PlayerPrefs.GetInt(SKU_WORLDPACK_PREFIX + worldNumber + SKU_WORLDPACK_SUFFIX) == 1;
    }

    public static void PurchaseWorldLevelPack(int worldNumber)
    {
        // This only starts the store purchase; ownership is not recorded here.
        SmartIAP.Instance().Purchase(SKU_WORLDPACK_PREFIX + worldNumber + SKU_WORLDPACK_SUFFIX);
    }

    public static void PurchaseValuePack1()
    {
        SmartIAP.Instance().Purchase(SKU_VALUEPACK1);
    }

    public static void PurchaseValuePack2()
    {
        SmartIAP.Instance().Purchase(SKU_VALUEPACK2);
    }

    public static bool HasRemovedAds()
    {
        return HasPurchasedItem(SKU_REMOVEADS);
    }

    public static void PurchaseRemoveAds()
    {
        SmartIAP.Instance().Purchase(SKU_REMOVEADS);
    }

    public static void RestorePurchases()
    {
        SmartIAP.Instance().RestoreCompletedTransactions();
    }
}

/*
 * Maps each ItemType to a localized caption and description, an icon sprite from Resources, and a
 * price string read from the store. Each extension method picks its value through an if or switch
 * chain over the type. A value outside the five cases leaves the result at its starting value,
 * which is null for text and sprites.
 */
using System;
using DG.Tweening;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Random = System.Random;

/// <summary>
/// Three tip packs and two nations; GetCost ties each value to a store product id.
/// </summary>
public enum ItemType
{
    Combination,
    Element,
    Groups,
    Germany,
    USA
}

public static class ItemTypeExtension
{
    public static string GetCaption(this ItemType type)
    {
        var languageManager = LanguageManager.Instance;
        string result = null;

        if (type == ItemType.Combination)
        {
            result = languageManager.GetTextValue("Tips.Combination.Caption");
        }
        else if (type == ItemType.Element)
        {
            result = languageManager.GetTextValue("Tips.Element.Caption");
        }
        else if (type == ItemType.Groups)
        {
            result = languageManager.GetTextValue("Tips.Groups.Caption");
        }
        else if (type == ItemType.Germany)
        {
            // The two nation entries reuse the nation.<id>.name keys that Nation.Caption builds
            // from a nation's Id, and their descriptions use purchase texts instead of Tips keys.
            result = languageManager.GetTextValue("nation.878.name");
        }
        else if (type == ItemType.USA)
        {
            result = languageManager.GetTextValue("nation.251.name");
        }

        return result;
    }
    
    public static string GetDescription(this ItemType type)
    {
        var languageManager = LanguageManager.Instance;
        string result = null;

        if (type == ItemType.Combination)
        {
            result = languageManager.GetTextValue("Tips.Combination.Description");
        }
        else if (type == ItemType.Element)
        {
            result = languageManager.GetTextValue("Tips.Element.Description");
        }
        else if (type == ItemType.Groups)
        {
            result = languageManager.GetTextValue("Tips.Groups.Description");
        }
        else if (type == ItemType.Germany)
        {
            result = languageManager.GetTextValue("nations.germany.purchase");
        }
        else if (type == ItemType.USA)
        {
            result = languageManager.GetTextValue("nations.usa.purchase");
        }

        return result;
    }
    
    public static Sprite GetIcon(this ItemType type)
    {
        Sprite result = null;

        if (type == ItemType.Combination)
        {
            result = Resources.Load<Sprite>("Images/Tips/icon_tips_combination");
        }
        else if (type == ItemType.Element)
        {
            result = Resources.Load<Sprite>("Images/Tips/icon_tips_element");
        }
        else if (type == ItemType.Groups)
        {
            result = Resources.Load<Sprite>("Images/Tips/icon_tips_group");
        }
        else if (type == ItemType.Germany)
        {
            // Nation icons are named nation_2 and nation_3, the same names UpdateChecker matches
            // in bundle URLs to show the Germany and USA captions.
            result = Resources.Load<Sprite>("Images/Nations/nation_2");
        }
        else if (type == ItemType.USA)
        {
            result = Resources.Load<Sprite>("Images/Nations/nation_3");
        }

        return result;
    }
    
    /// <summary>
    /// Returns the store's localized price for the item's product id; for example, ItemType.USA
    /// looks up nation.usa.unlock. When the store has no such product, or the type matches no case,
    /// the fallback string set on the first line is returned.
    /// </summary>
    public static string GetCost(this ItemType type)
    {
        var result = "XXX₽";
        string productId = String.Empty;

        switch (type)
        {
            case ItemType.Combination:
                productId = "tip.combination.pack";
                break;
            case ItemType.Element:
                productId = "tip.elements.pack";
                break;
            case ItemType.Groups:
                productId = "tip.group.pack";
                break;
            case ItemType.Germany:
                productId = "nation.germany.unlock";
                break;
            case ItemType.USA:
                productId = "nation.usa.unlock";
                break;
            default:
                // Logging here leaves productId empty, which skips the store lookup below.
                Debug.LogErrorFormat("Unknown item type: {0}", type.ToString());
                break;
        }

        if (!String.IsNullOrEmpty(productId))
        {
            Product product = StoreManager.Instance.GetProduct(productId);

            if (product != null)
            {
                result = product.metadata.localizedPriceString;
            }
        }

        return result;
    }
}

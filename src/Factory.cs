/*
 * Builds UI controllers from prefabs. The enum overloads take the shared prefab path of the dialog
 * or screen layout, map each enum value to its controller type, and pass the value cast to int as
 * the controller's tag; an unmapped value throws ArgumentOutOfRangeException. Every path ends in
 * the private generic method, which instantiates a copy of the prefab, attaches the controller as
 * a new component and wakes it with the caller's options.
 */
using System;
using UnityEngine;

public class Factory
{

    public static IUiController Create(DialogTypes type, object options=null)
    {
        // Every dialog type loads the same layout prefab; the controller component added to the
        // copy is what makes one dialog differ from another.
        var prefabPath = ScreenLayout.Dialog.GetPrefabPath();
        switch (type)
        {
            case DialogTypes.PurchaseNation:
                // The tag is the dialog type's numeric value, so the controller carries its
                // DialogTypes value as an int.
                return Create<PurchaseNationDialogController>(prefabPath, options, (int) type);
            case DialogTypes.Purchase:
                return Create<PurchaseTipDialogController>(prefabPath, options, (int) type);
            case DialogTypes.ConfirmMessage:
                return Create<ConfirmMessageDialogController>(prefabPath, options, (int)type);
            case DialogTypes.AchievementDetail:
                return Create<AchievementDetailDialogController>(prefabPath, options, (int)type);
            case DialogTypes.AlertMessage:
                return Create<AlertMessageDialogController>(prefabPath, options, (int)type);
            case DialogTypes.OpenNation:
                return Create<OpenNationDialogController>(prefabPath, options, (int)type);
            case DialogTypes.Settings:
                return Create<SettingsDialogController>(prefabPath, options, (int)type);
            case DialogTypes.Share:
                return Create<ShareDialogController>(prefabPath, options, (int)type);
            case DialogTypes.Accounts:
                return Create<AccountsDialogController>(prefabPath, options, (int)type);
            case DialogTypes.ElementDetail:
                return Create<ElementDetailDialogController>(prefabPath, options, (int)type);
            case DialogTypes.Hints:
                return Create<HintsDialogController>(prefabPath, options, (int)type);
        }

        // Reached only for dialog types with no case above, so a new DialogTypes value needs a
        // case here before it can be created.
        throw new ArgumentOutOfRangeException("type", type, null);
    }

    public static IUiController Create(ScreenTypes type, object options=null)
    {

        // Screens share one prefab path from the Screen layout, just as dialogs share the Dialog
        // one.
        var prefabPath = ScreenLayout.Screen.GetPrefabPath();

        switch (type)
        {
            case ScreenTypes.Game:
                return Create<PadScreenController>(prefabPath, options, (int)type);
            case ScreenTypes.Nations:
                return Create<NationsScreenController>(prefabPath, options, (int)type);
            case ScreenTypes.Achievements:
                return Create<AchievementScreenController>(prefabPath, options, (int)type);
            case ScreenTypes.Rules:
                return Create<RulesScreenController>(prefabPath, options, (int)type);
            case ScreenTypes.DescribeTips:
                return Create<DescribeTipsScreenController>(prefabPath, options, (int)type);
            case ScreenTypes.Store:
                return Create<StoreScreenController>(prefabPath, options, (int)type);
            case ScreenTypes.Book:
                return Create<BookScreenController>(prefabPath, options, (int)type);
            case ScreenTypes.Main:
                return Create<MainScreenController>(prefabPath, options, (int)type);
            case ScreenTypes.Combination:
                return Create<CombinationScreenController>(prefabPath, options, (int)type);
            case ScreenTypes.TipElement:
                return Create<TipElementScreenController>(prefabPath, options, (int)type);
            case ScreenTypes.Loading:
                return Create<LoadingScreenController>(prefabPath, options, (int)type);
            case ScreenTypes.GDRPMessage:
                return Create<GdprScreenController>(prefabPath, options, (int)type);               
        }

        throw new ArgumentOutOfRangeException("type", type, null);
    }


    /// <summary>
    /// Lets callers build any controller type on any layout; the tag is -1 unless one is given.
    /// </summary>
    public static T Create<T>(ScreenLayout layout, object options=null, int tag = -1) where T : Component, IUiController
    {
        var prefabPath = layout.GetPrefabPath();
        return Create<T>(prefabPath, options, tag);
    }

    private static T Create<T>(string path, object options = null, int tag = -1) where T : Component, IUiController
    {
        // The loaded prefab is instantiated, so the renaming and the added component apply to the
        // copy rather than to the loaded asset.
        var sourceGo = LoadPrefab.Instance.LoadGameObject(path);
        var go = GameObject.Instantiate(sourceGo);
        // The object is named after the controller type, e.g. HintsDialogController.
        go.name = $"{typeof(T).Name}";
        var controller = go.AddComponent<T>();
        // Tag is assigned before WakeUp, so the controller already has it while handling its
        // options.
        controller.Tag = tag;
        controller.WakeUp(options);
        return controller;
        
    }

}

/*
 * Builds the fixed catalogue of in-app products: five crystal packs, each with base and bonus
 * amounts and a localized name, plus one non-consumable product that removes ads. The constructor
 * fills two arrays from these fields, one with every product and one with only the packs, and
 * callers read them through AllProducts and AllPacks.
 */
using UnityEngine;

public class IAPDefine {

    private IAProduct[] allProducts;
    private IAPack[] allPacks;

    IAPack smallPack = new IAPack("braketodie.pack_small", I2.Loc.ScriptLocalization.ContainerMenu.SamllPack, 230, 0);
    /// <summary>
    /// Delivered crystals are base plus bonus, so the medium pack gives 470 + 40 = 510.
    /// </summary>
    IAPack mediumPack = new IAPack("braketodie.pack_medium", I2.Loc.ScriptLocalization.ContainerMenu.MediumPack, 470, 40);
    IAPack largePack = new IAPack("braketodie.pack_large", I2.Loc.ScriptLocalization.ContainerMenu.Large, 1180, 150);
    IAPack extraLargePack = new IAPack("braketodie.pack_extra_large", I2.Loc.ScriptLocalization.ContainerMenu.Extra, 2350, 350);
    IAPack insanePack = new IAPack("braketodie.pack_insane", I2.Loc.ScriptLocalization.ContainerMenu.Insane, 4700, 750);
    public IAPNoAds noAds = new IAPNoAds("braketodie.no_ads", "NO ADS");

    public IAPDefine() {
        InitProducts();
    }

    public IAProduct[] AllProducts() {
        return allProducts;
    }

    public IAPack[] AllPacks() {
        return allPacks;
    }

    private void InitProducts() {
        // Field initializers run before the constructor body, so every pack already exists when
        // these arrays are built.
        allProducts = new IAProduct[] {smallPack, mediumPack, largePack, extraLargePack, insanePack, noAds};
        allPacks = new IAPack[] {smallPack, mediumPack, largePack, extraLargePack, insanePack};
    }
}

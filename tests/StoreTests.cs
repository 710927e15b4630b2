/*
 * Checks the store's rules: furniture needed before buying, storage space, the quantity
 * multiplier, one-off luxury items and a car's effect on work time.
 */
using Xunit;

public class StoreTests : GameTest
{
    [Fact]
    public void FoodNeedsAFridgeWithSpaceAtOneTenOrMaxAndACarCutsWorkTime()
    {
        Playing(100000);
        Assert.Contains("Lacking required furniture!", Do("click OpenStore", "click OpenFood", "click buyButton Apple"));
        Do("click OpenHouse", "click OpenFurniture", "click upgradeButton Refrigerator", "click OpenStore");
        // StoreMult cycles from one to ten to max and back to one.
        Assert.Contains("Store/storeMultText: 10x", Do("click StoreMult"));
        // Ten apples exceed the fridge's space, while max buys only the 5 that fit.
        Assert.Contains("Not enough space!", Do("click buyButton Apple"));
        Assert.Contains("Food/ItemEntry/itemName: Apple, Owned: 5", Do("click StoreMult", "click buyButton Apple"));
        Assert.Contains("Not enough space!", Do("click StoreMult", "click buyButton Sandwich"));
        // The fridge costs 300 and the five apples $2 each.
        Assert.Equal(100000 - 300 - 5 * 2, master.cash);
        Assert.Contains("Fridge/ItemEntry/itemPrice: Owned: 5", Do("click OpenHouse", "click OpenFridge"));
        Assert.Contains("Switched car to Used Car!", Do("click OpenStore", "click OpenLuxury", "click buyButton Used Car"));
        Do("click OpenJobSearch", "click OpenTier1", "click jobButton Dishwasher", "click OpenJob", "click Work");
        // With the car, the shift finishes within 0.9 seconds.
        Assert.Contains("Top/cashText:", Do("wait 0.9"));
    }

    [Fact]
    public void BooksNeedAShelfAndALuxuryItemIsBoughtOnce()
    {
        Playing(100000);
        Assert.Contains("Lacking required furniture!", Do("click OpenStore", "click OpenBooks", "click buyButton Math Book"));
        // Two StoreMult clicks reach max, which buys as many books as the shelf holds, here 2.
        Do("click OpenHouse", "click OpenFurniture", "click upgradeButton Bookshelf", "click OpenStore", "click StoreMult", "click StoreMult");
        Assert.Contains("Books/ItemEntry/itemName: Math Book, Owned: 2", Do("click buyButton Math Book"));
        Assert.Contains("Not enough space!", Do("click buyButton Speech Book"));
        Do("click OpenLuxury", "click buyButton Watch");
        // The shelf costs 400, each Math Book 50 and the Watch 1000.
        Assert.Equal(100000 - 400 - 2 * 50 - 1000, master.cash);
        Assert.Contains("You already have one of those!", Do("click buyButton Watch"));
        master.cash = 10;
        Assert.Contains("Not enough cash!", Do("click buyButton Sports Car"));
    }
}

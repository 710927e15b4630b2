/*
 * Plays the house: exercise, reading, sleep and food change the stats. Furniture needs house space
 * and grows in level and cost, and gems add progress over time.
 */
using Xunit;

public class HouseTests : GameTest
{
    [Fact]
    public void ExerciseReadingSleepAndFoodMoveTheStats()
    {
        Playing(100000);
        // Sleep is refused while energy is full.
        Assert.Contains("You're wide awake!", Do("click Sleep"));
        Do("click OpenFurniture", "click upgradeButton Refrigerator", "click upgradeButton Bookshelf", "click upgradeButton Barbell");
        Assert.Contains("Progress 1/2.", Do("click HouseFurniture Barbell", "wait 1.5"));
        string shown = Do("click HouseFurniture Barbell", "wait 1.5");
        Assert.Contains("Gained 1 vitality!", shown);
        // Two workouts complete the barbell's progress and raise the hp maximum to 11.
        Assert.Contains("Top/hpText: 10 / 11", shown);
        Do("click OpenStore", "click OpenBooks", "click buyButton Math Book", "click OpenFood", "click buyButton Steak", "click OpenHouse");
        for (int i = 0; i < 4; i++)
            shown = Do("click HouseFurniture Bookshelf", "click buyButton Math Book", "wait 1.5");
        Assert.Contains("Bookshelf/ItemEntry/progress: Progress\\n4/5", shown);
        shown = Do("click buyButton Math Book", "wait 1.5");
        Assert.Contains("Gained 1 intelligence!", shown);
        Assert.Equal(1, master.intelligence);
        // Two workouts and five readings leave 3 of 10 energy, and one sleep gives back 1.
        Assert.Contains("Top/energyText: 3 / 10", shown);
        Assert.Contains("Top/energyText: 4 / 10", Do("click Sleep", "wait 1.5"));
        master.AddHealth(-6);
        shown = Do("click OpenFridge", "click buyButton Steak", "wait 1.5");
        // From 10 of 11 hp, losing 6 leaves 4; the steak brings that to 8 and fills hunger.
        Assert.Contains("Top/hpText: 8 / 11", shown);
        Assert.Contains("Top/hungerText: 50 / 50", shown);
        Assert.DoesNotContain("Steak", Do("show Fridge"));
    }

    [Fact]
    public void FurnitureTakesHouseSpaceUntilTheHouseGrowsAndAGemAddsProgress()
    {
        Playing(100000);
        Do("click OpenFurniture");
        foreach (string piece in new[] { "Refrigerator", "Bookshelf", "Barbell", "Speed Bag" })
            Do("click upgradeButton " + piece);
        Assert.Contains("Not enough space!\\nExpand your house!", Do("click upgradeButton Punching Bag"));
        Assert.Contains("House/expandCostText: Cost: $30,000", Do("click ExpandHouse"));
        Assert.Contains("FurnitureEntry/level: Level 1", Do("click upgradeButton Punching Bag"));
        Assert.Contains("FurnitureEntry/upgradeCost: Upgrade\\n$4,500", Do("click upgradeButton Bed"));
        // The costs in order are refrigerator 300, bookshelf 400, barbell 800, speed bag 800,
        // expansion 10,000, punching bag 1,000 and bed 1,500. The 30,000 shown after expanding is
        // the price of the next expansion.
        Assert.Equal(100000 - 300 - 400 - 800 - 800 - 10000 - 1000 - 1500, master.cash);
        Do("click OpenLuxuryFurniture", "click upgradeButton Vitality Gem");
        string shown = Do("wait 30");
        // The vitality gem fills its progress over 30 seconds of waiting.
        Assert.Contains("You gained 1 vitality!", shown);
        Assert.Contains("Top/hpText: 10 / 11", shown);
        master.cash = 0;
        Assert.Contains("Not enough cash!", Do("click upgradeButton Stamina Gem"));
    }
}

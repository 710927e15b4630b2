/*
 * Holds every value a player save contains, from money totals, stats, jobs, majors and furniture
 * to achievement flags, boost timing, book progress, owned stocks and the music setting.
 * SaveManager turns it to and from XML with XmlSerializer, which writes its public fields and
 * creates it through the empty constructor before filling them in.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using UnityEngine;
using SystemExtensions;
using LifeSim;

[System.Serializable]
public class PlayerData
{
    //Application Data
    public string timeStamp;
    public long totalSeconds;

    //Game Data
    public double cash;
    public double bankBalance;
    public double lifetimeCash;
    public double cashStorePurchasesTotal;
    public double multiplier;
    public double highestLifeTimeCash;
    public House house;
    public BusinessStruct business;
    public double totalExp;
    public double crimeExp;
    public SerializableDictionary<string, SerializableDictionary<string, double>> inventory;
    /// <summary>
    /// Field initializers run when XmlSerializer constructs the object, so a save lacking these
    /// elements loads foodMult and storeMult as 1 and musicOn as true.
    /// </summary>
    public int foodMult = 1;
    public int storeMult = 1;
    public string currentJob;
    public List<Job> jobs;
    public List<Major> majors;
    public List<Furniture> furniture;
    public Stat hp;
    public Stat energy;
    public Stat hunger;
    public double vitality;
    public double stamina;
    public double resilience;
    public double intelligence;
    public double charisma;
    public bool directDepost;
    public int workTimeReduction;

    //Achievements
    public bool hasJob;
    public bool thousandaire;
    public bool fiveFigures;
    public bool sixFigures;
    public bool millionaire;
    public bool billionaire;
    public bool trillionaire;
    public bool quadrillionaire;
    public bool quintillionaire;
    public bool decillionaire;
    public bool associates;
    public bool bachelors;
    public bool masters;
    public bool doctorate;
    public bool hasBusiness;

    //Boosts
    public bool boosting;
    public int currentBoostTime;

    //Library
    public SerializableDictionary<string, int> bookProgress = new SerializableDictionary<string, int>();

    //Stocks
    public List<Stock> currentStocks = new List<Stock>();
    public bool musicOn = true;

    /// <summary>
    /// XmlSerializer needs this public parameterless constructor; through their initializers,
    /// bookProgress and currentStocks start as empty collections rather than null.
    /// </summary>
    public PlayerData()
    {

    }
    
}

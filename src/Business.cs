/*
 * Runs the business using the state kept in master.business: fees, hires and severances are taken
 * through master.AddCash and added to totalSpent, and Tick pays level × summed effectiveness × 5 ×
 * multiplier each second into cash and totalEarned. Summed effectiveness is cached, and every
 * change to staff recomputes it and redraws the lists and totals. The applicant list lives only in
 * this component. Initialize needs master, ui and the text and panel fields already set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LifeSim;
using SystemExtensions;

/// <summary>
/// The player's business, kept in master.business: opened for a fee, staffed from applicants,
/// and paying its income every second on the clock that also ticks the game's seconds.
/// </summary>
public class Business : MonoBehaviour
{
    public Master master;
    public UIHandler ui;
    public GameObject closedPanel;
    public GameObject openPanel;
    public Text openCostText;
    public Text cashPerSecText;
    public Text totalEarnedText;
    public Text totalSpentText;
    /// <summary>
    /// A cached sum. Initialize and StaffChanged recompute it, and ResetInitialize sets it to zero.
    /// </summary>
    public double combinedEmployeeEffectiveness;

    private const double openCost = 5000;
    private const double cashPerEffectiveness = 5;
    private const int applicantCount = 3;
    /// <summary>
    /// Kept only here, not in master.business, and redrawn only once it is empty.
    /// </summary>
    private List<Employee> applicants = new List<Employee>();

    /// <summary>
    /// Shows the business as saved and starts the one-second clock; a second call restarts it
    /// rather than adding another.
    /// </summary>
    public void Initialize()
    {
        openCostText.text = "Open a business for $" + openCost.MakeString();
        combinedEmployeeEffectiveness = GetCombinedEffectiveness();
        ShowOpen(master.business.level > 0);
        CancelInvoke("Tick");
        InvokeRepeating("Tick", 1f, 1f);
    }

    public void ResetInitialize()
    {
        applicants.Clear();
        combinedEmployeeEffectiveness = 0;
        ui.RefreshEmployees(master.business.employees);
        ShowOpen(false);
    }

    public void OpenBusiness()
    {
        if (master.cash >= openCost)
        {
            master.AddCash(-openCost);
            // Level is set before ShowOpen, so the first applicants are drawn at level 1.
            master.business.level = 1;
            master.business.totalSpent += openCost;
            master.OpenBusiness();
            ShowOpen(true);
        }
        else
        {
            ui.Message("Not enough cash!");
        }
    }

    public void HireEmployee(int index)
    {
        // Index must be within applicants, or the lookup throws.
        Employee employee = applicants[index];
        if (master.cash >= employee.cost)
        {
            master.AddCash(-employee.cost);
            master.business.totalSpent += employee.cost;
            master.business.employees.Add(employee);
            // Hiring the last applicant empties the list, so StaffChanged draws three new ones.
            applicants.RemoveAt(index);
            StaffChanged();
        }
        else
        {
            ui.Message("Not enough cash!");
        }
    }

    public void RejectEmployee(int index)
    {
        applicants.RemoveAt(index);
        RefreshApplicants();
    }

    public void FireEmployee(int index)
    {
        Employee employee = master.business.employees[index];
        // If the severance is more than the player's cash, the employee stays and nothing is
        // charged.
        if (master.cash >= employee.severance)
        {
            master.AddCash(-employee.severance);
            master.business.totalSpent += employee.severance;
            master.business.employees.RemoveAt(index);
            StaffChanged();
        }
        else
        {
            ui.Message("Not enough cash\nfor the severance!", 2);
        }
    }

    public double GetCombinedEffectiveness()
    {
        double total = 0;
        for (int i = 0; i < master.business.employees.Count; i++)
        {
            total += master.business.employees[i].effectiveness;
        }
        return total;
    }

    /// <summary>
    /// Recomputes business.multiplier first, since it is not saved: the player's multiplier, and
    /// the boost's 50% as the jobs have it.
    /// </summary>
    public double GetCashPerSec()
    {
        master.business.multiplier = (1 + master.multiplier) * (master.boosting ? 1.5 : 1);
        // With level 1, effectiveness 4 and multiplier 0, this gives 1 × 4 × 5 × 1 = $20 a second,
        // or $30 while boosting.
        return master.business.level * combinedEmployeeEffectiveness * cashPerEffectiveness * master.business.multiplier;
    }

    public void RefreshBusinessInfo()
    {
        cashPerSecText.text = "$" + GetCashPerSec().MakeString() + " / sec";
        totalEarnedText.text = "Total Earned: $" + master.business.totalEarned.MakeString();
        totalSpentText.text = "Total Spent: $" + master.business.totalSpent.MakeString();
    }

    private void Tick()
    {
        double cashPerSec = GetCashPerSec();
        // With no pay, such as no staff or level 0, cash and texts are left alone, but the game
        // second is still counted.
        if (cashPerSec > 0)
        {
            master.AddCash(cashPerSec);
            master.business.totalEarned += cashPerSec;
            RefreshBusinessInfo();
        }
        master.AddSecond();
    }

    private void StaffChanged()
    {
        combinedEmployeeEffectiveness = GetCombinedEffectiveness();
        ui.RefreshEmployees(master.business.employees);
        RefreshApplicants();
        RefreshBusinessInfo();
    }

    /// <summary>
    /// Draws a new set of applicants once every one has been hired or rejected.
    /// </summary>
    private void RefreshApplicants()
    {
        if (applicants.Count == 0)
        {
            for (int i = 0; i < applicantCount; i++)
            {
                applicants.Add(BusinessMethods.RandomEmployee(master.business.level));
            }
        }
        ui.RefreshApplicants(applicants);
    }

    private void ShowOpen(bool open)
    {
        closedPanel.SetActive(!open);
        openPanel.SetActive(open);
        if (open)
        {
            RefreshApplicants();
        }
        else
        {
            // While closed, the current list is shown without drawing a new one.
            ui.RefreshApplicants(applicants);
        }
        RefreshBusinessInfo();
    }
}

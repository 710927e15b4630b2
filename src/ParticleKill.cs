/*
 * Hides this particle object time seconds after each enable, first telling the UI handler when the
 * object's name marks it as the cash or school particle.
 */
using UnityEngine;

public class ParticleKill : MonoBehaviour
{
    public UIHandler ui;
    public float time;

    private void OnEnable()
    {
        Invoke("Kill", time);
    }

    void Kill()
    {
        if(gameObject.name == "cashParticle")
        {
            ui.PopCashParticle();
        }
        else if(gameObject.name == "schoolParticle")
        {
            ui.PopSchoolParticle();
        }
        gameObject.SetActive(false);
    }
}

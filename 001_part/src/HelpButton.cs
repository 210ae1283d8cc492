/*
 * Pauses the game on tap, but only in the Play state and outside move mode. CanClick and
 * CanNotClick, reached through the static HB, only recolor the button; the tap check doesn't
 * consult them.
 */
using UnityEngine;

public class HelpButton : MonoBehaviour
{
    public static HelpButton HB;
    
    void Awake()
    {
        HB = this;
    }
    
    void ButtonUpEvent()
    {
        if(MATCHTHREE.M3.GSM3_Current == GameStateM3.Play)
        {
            if(!RULES_MATCHTHREE.RM3.bMoveMode)
            {
                RULES_MATCHTHREE.RM3.PauseGame();
            }
        }
    }

    public void CanClick()
    {
        renderer.material.color = Color.white;
    }

    public void CanNotClick()
    {
        renderer.material.color = Color.gray;
    }
}

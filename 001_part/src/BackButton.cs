/*
 * Routes a button release to the menu scene event when the current quest line contains
 * "QuizQuest", and to the quest scene event otherwise.
 */
using System;
using UnityEngine;

public class BackButton : MonoBehaviour
{
    private void ButtonUpEvent()
    {
        if (GLOBAL.SQuestLine.Contains("QuizQuest"))
        {
            E.e.EventCheck("MenuScene");
        }
        else
        {
            E.e.EventCheck("QuestScene");
        }
    }
}

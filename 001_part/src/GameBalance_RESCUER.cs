/*
 * Declares only a static GB reference of its own type, with no behaviour.
 */
using UnityEngine;

public class GameBalance_RESCUER : MonoBehaviour {

    public static GameBalance_RESCUER GB;


}

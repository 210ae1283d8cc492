/*
 * Turns a mouse drag into one grid move: it records the screen-pixel positions at press and at
 * release. Drags shorter than 30 pixels are ignored; otherwise Direction_FROGGER classifies the
 * pair and the matching Movement_FROGGER step is called once per release.
 */
using UnityEngine;

public class SwipeDirection : MonoBehaviour
{
    public Vector3 v3StartPos;
    public Vector3 v3EndPos;
    
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetMouseButtonDown(0))
        {
            v3StartPos = Input.mousePosition;   
        }
        
        if (Input.GetMouseButtonUp(0))
        {
            v3EndPos = Input.mousePosition;
            
            float fDistance = Vector3.Distance(v3StartPos, v3EndPos);

            // Example: press at (100,100) and release at (110,120) is about 22.4 pixels apart, so
            // it is treated as a tap and dropped.
            if (fDistance < 30)
            {
                return;
            }

            switch (Direction_FROGGER.DF.GetDirection(v3StartPos, v3EndPos))
            {
                case DirectionType.Up:
                    Movement_FROGGER.MF.Up();
                    break;
                case DirectionType.Down:
                    Movement_FROGGER.MF.Down();
                    break;
                case DirectionType.Left:
                    Movement_FROGGER.MF.Left();
                    break;
                case DirectionType.Right:
                    Movement_FROGGER.MF.Right();
                    break;
            }
        }
	}
}

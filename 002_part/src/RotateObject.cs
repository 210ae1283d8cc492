using UnityEngine;

/* *****************************************************
 * 
 * Rotates an object
 * 
 * To use:
 *  Attach this file to a control object
 *  Set up you rotation
 * 
 * *****************************************************/


/// <summary>
/// Rotations go through transform.Rotate, so they are about the object's local axes.
/// </summary>
public enum Axis
{
    X,
    Y,
    Z
};
/// <summary>
/// Nothing moves until bRotate is set, and only the axis chosen in Ax is turned.
/// </summary>
public class RotateObject : MonoBehaviour {

//Globals
	//Axis
	public Axis Ax;

	//Move Object?
	public bool bRotate = false;
	
	//EaseX Values
	public float fXSpeed;
	/// <summary>
	/// Each reverse flag only negates its own axis speed; flags for axes other than Ax have no
	/// effect.
	/// </summary>
	public bool bXReverse = false;
	public float fYSpeed;
	public bool bYReverse = false;
	public float fZSpeed;
	public bool bZReverse = false;

//Functions


	//Called every fixed timestep
	public void FixedUpdate () 
	{

        //Rotate
        if (bRotate)
        {

            //Based on Axis
            switch (Ax)
            {

                //X
                case Axis.X:
                    // Speeds are applied once per physics step in degrees, not scaled by time, so
                    // the spin rate follows the fixed timestep setting.
                    if (bXReverse == true)
                        transform.Rotate(-fXSpeed, 0, 0);
                    if (bXReverse == false)
                        transform.Rotate(fXSpeed, 0, 0);
                    break;

                //Y
                case Axis.Y:
                    if (bYReverse == true)
                        transform.Rotate(0, -fYSpeed, 0);
                    if (bYReverse == false)
                        transform.Rotate(0, fYSpeed, 0);
                    break;

                //Z
                case Axis.Z:
                    if (bZReverse == true)
                        transform.Rotate(0, 0, -fZSpeed);
                    if (bZReverse == false)
                        transform.Rotate(0, 0, fZSpeed);
                    break;
            }

        }


	}

}

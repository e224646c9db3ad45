using UnityEngine;

/// <summary>
/// Drives the wheel toward the robot body, leaving a 0.2 unit dead zone so it does not jitter when
/// nearly aligned.
/// </summary>
public class PlayerController : MonoBehaviour
{
    private JointMotor2D myJointMotor;
    private WheelJoint2D myWheelJoint2D;
    public GameObject robotbody;


    // Start is called before the first frame update
    void Start()
    {
        // JointMotor2D is a struct, so it is edited here and copied into the joint each physics
        // step.
        myJointMotor.maxMotorTorque = 20;
        myWheelJoint2D = gameObject.GetComponent<WheelJoint2D>();
    }

    void FixedUpdate()
    {
        //based on point signs, determine if we need to rotate the wheel
        float result = (gameObject.transform.position.x-robotbody.transform.position.x);
        if (result > 0.2)
        {
            myJointMotor.motorSpeed = -1000;
            myWheelJoint2D.motor = myJointMotor;
        } else if (result < -0.2)
        {
            myJointMotor.motorSpeed = 1000;
            myWheelJoint2D.motor = myJointMotor;
        } else
        {
            myJointMotor.motorSpeed = 0;
            myWheelJoint2D.motor = myJointMotor;
        }
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}

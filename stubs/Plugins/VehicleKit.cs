// Stand-in for the vehicle physics kit (global namespace, as the game's scripts use it): a driven car moves from the
// joystick axes, wheels deflate, stunts are scored from the time in the air, AI cars follow a target, cameras follow.
using System.Reflection;
using CnControls;
using UnityEngine;

public class VehicleParent : MonoBehaviour
{
    public int id;
    public Motor engine;
}

public class Motor : MonoBehaviour { }

public class GasMotor : Motor
{
    public bool canBoost = true;
    public float boost;
}

public class HoverMotor : Motor
{
    public HoverWheel[] wheels;
    public int minHeight = 1, maxHeight = 5;
}

public class HoverWheel : MonoBehaviour { public float hoverDistance = 1f; }
public class VehicleAssist : MonoBehaviour { }
public class VehicleBalance : MonoBehaviour { }

public class FlipControl : MonoBehaviour
{
    public void EnabeRC(bool on) { }
}

public class Wheel : MonoBehaviour
{
    public bool deflated;
    public void Deflate()
    {
        deflated = true;
    }
}

public class StuntDetect : MonoBehaviour
{
    public string stuntString = "";
    public bool drifting, dejaVu;
    float score;
    float airTime;

    public void ResetScore() { score = 0; airTime = 0; stuntString = ""; }

    void FixedUpdate()
    {
        if (transform.position.y > 0.5f)
        {
            airTime += Time.fixedDeltaTime;
            stuntString = "Air Time " + airTime.ToString("0.0") + "s";
        }
        else if (airTime > 0)
        {
            score += airTime * 500f;
            airTime = 0;
            stuntString = "";
            // the game's UIManager is compiled after this kit: reached by name
            System.Type ui = System.Type.GetType("UIManager, Assembly-CSharp");
            object instance = ui?.GetField("Instance")?.GetValue(null);
            if (instance != null) ui.GetMethod("UpdateScore").Invoke(instance, new object[] { "得分: " + (int)score, score });
        }
    }
}

public class FollowAI : MonoBehaviour
{
    public Transform target;
    public float speed = 8f;

    void Update()
    {
        if (target == null) return;
        Vector3 d = target.position - transform.position; d.y = 0;
        if (d.magnitude < 1f) return;
        transform.rotation = Quaternion.LookRotation(d);
        transform.position += d.normalized * Mathf.Min(speed * Time.deltaTime, d.magnitude);
    }
}

public class MobileInputGet : MonoBehaviour
{
    public GameObject driver;
    public bool useAccelerometer;
    public Transform backWheel;
    public Transform firstPresonViewTarget;
    public float maxSpeed = 30f, turnSpeed = 90f, jumpSpeed = 8f;
    float accel, steer;

    public void ShowDriver(bool show) { if (driver != null) driver.SetActive(show); }
    public void ResetAccelerometerInput() { steer = 0; }
    public void ResetDriveInput() { accel = 0; steer = 0; }

    public void Jump()
    {
        Rigidbody rb = GetComponent<Rigidbody>();
        rb.velocity += Vector3.up * jumpSpeed;
    }

    void FixedUpdate()
    {
        accel = CnInputManager.GetAxis("Vertical");
        steer = CnInputManager.GetAxis("Horizontal");
        Rigidbody rb = GetComponent<Rigidbody>();
        transform.Rotate(0, steer * turnSpeed * Time.fixedDeltaTime, 0);
        Vector3 v = transform.forward * accel * maxSpeed;
        rb.velocity = new Vector3(v.x, rb.velocity.y, v.z);
    }
}

public class BasicCameraInput : MonoBehaviour
{
    public bool lookBack;
    public int cameraAngle;
    public int cameraAngles = 3;
    public void SetLookRotation(bool back) { lookBack = back; }
    public void ChangeCameraAngle() { cameraAngle = (cameraAngle + 1) % cameraAngles; }
}

public class CameraControl : MonoBehaviour
{
    public Transform target;
    public float distance = 6f, height = 2.5f;

    public void SetTargets(Transform car, Transform firstPerson)
    {
        target = car;
    }

    void LateUpdate()
    {
        if (target == null) return;
        transform.position = target.position - target.forward * distance + Vector3.up * height;
        transform.LookAt(target);
    }
}

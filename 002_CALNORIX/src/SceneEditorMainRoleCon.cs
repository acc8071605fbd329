/*
 * Drives a test character on the navigation mesh from an NGUI on-screen joystick and keeps the
 * camera at a fixed offset from it. Press and drag put the stick knob under the touch, clamped to
 * a radius of 100, and each frame Update turns the knob offset into camera-relative movement, sets
 * the animator's state and moves the camera. A mouse click also casts a ray onto the nav mesh and
 * draws debug lines for it.
 */
using UnityEngine;
using UnityEngine.AI;

public class SceneEditorMainRoleCon : MonoBehaviour {
    int framecount;
    Ray ray;
    public Transform m_Camera;
    public UIEventListener m_Listener;
    public Transform m_StickShow;
    public Transform m_Root;
    public NavMeshAgent m_MainRole;
    Animator m_mainRoleAnim;
    bool isMove = false;
    float height = 40;
    Vector3 touchPos = Vector3.zero;
    public float speed = 10;
    Vector3 m_StickZero = Vector3.zero;
    Vector2 m_Detal = Vector2.zero;
    Vector3 m_InitPos = Vector3.zero;
    Vector3 m_CamOffset = Vector3.zero;
	// Use this for initialization
    void Awake()
    {
        // Falls back to the first NavMeshAgent in the scene when none is assigned or the assigned
        // one is disabled.
        if(m_MainRole == null || m_MainRole.gameObject == null || m_MainRole.enabled == false)
        {
            m_MainRole = GameObject.FindObjectOfType<NavMeshAgent>();
            if (m_MainRole == null)
                Debug.LogError("ERROR!Can't find MainRole");
        }
    }
	void Start () {
        Application.targetFrameRate = 30;
        m_Listener.onDrag = OnDragEvent;
        m_Listener.onPress = OnPress;
        m_StickZero = m_StickShow.position;
        m_StickZero.x += Screen.width / 2f;
        m_StickZero.y += Screen.height / 2f;
        // Captured once, so updateCamera keeps this starting offset for the whole session.
        m_CamOffset = m_Camera.position - m_MainRole.transform.position;
        // Places the agent on the nav mesh at its current position before any Move call.
        m_MainRole.Warp(m_MainRole.transform.position);
        m_mainRoleAnim = m_MainRole.GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
        // Knob offsets under 10 units are a dead zone and count as stopped.
        if (m_StickShow.localPosition.magnitude >= 10)
        {
            move(m_StickShow.localPosition);
            framecount = 0;
        }
        else
            stop();
        m_mainRoleAnim.SetInteger("state", isMove ? 1 : 0);

        updateCamera();

        if (ray.origin != Vector3.zero)
            Debug.DrawLine(ray.origin, ray.GetPoint(100), Color.green);
        if (touchPos != Vector3.zero)
            Debug.DrawLine(new Vector3(touchPos.x, 100, touchPos.z), new Vector3(touchPos.x, -100, touchPos.z), Color.red);
        
        if (Input.GetMouseButtonDown(0))
        {
            ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
            Vector3 cameraPos = UnityEngine.Camera.main.transform.position;
            Vector3 down = Vector3.down;
            // Intersects the click ray with the plane y = height: distance along the ray is the
            // vertical drop divided by the cosine between ray and down; e.g. a camera at y 60
            // gives h 20, and a ray with dot 0.5 reaches the plane 40 units along.
            float h = cameraPos.y - height;
            float rayDistance = h / Vector3.Dot(ray.direction.normalized, down);
            touchPos = ray.GetPoint(rayDistance);
            NavMeshHit hit;
            if (NavMesh.SamplePosition(touchPos, out hit, 10, NavMesh.AllAreas))
            {
                float hitDrop = cameraPos.y - hit.position.y;
                // Rescales the point along the ray to the sampled nav mesh height; e.g. a hit at y
                // 50 with h 20 gives rate 10/20 = 0.5, halving the distance from the ray origin.
                float rate = hitDrop / h;
                //touchpos 点方向*h/hdy+cam
                touchPos = ray.origin + (touchPos - ray.origin) * rate;
            }
            else
            {
                // Vector3.zero marks no valid point, which also hides the red debug line.
                touchPos = Vector3.zero;
            }
            
        }
	}
    void OnDragEvent(GameObject obj, Vector2 detal)
    {
        m_StickShow.position = cameraPosToPostion(UICamera.currentTouch.pos);
        if (m_StickShow.localPosition.magnitude > 100)
        {
            m_StickShow.localPosition = m_StickShow.localPosition.normalized * 100;
        }
    }
    void OnPress(GameObject obj, bool press)
    {
        if (press)
        {
            m_StickShow.position = cameraPosToPostion(UICamera.currentTouch.pos);
            if (m_StickShow.localPosition.magnitude > 100)
            {
                m_StickShow.localPosition = m_StickShow.localPosition.normalized * 100;
            }
        }
        else
        {
            m_StickShow.localPosition = m_InitPos;
        }
    }
    Vector3 cameraPosToPostion(Vector3 camPos)
    {
        camPos.x -= Screen.width / 2f;
        camPos.y -= Screen.height / 2f;
        // Offset from the screen centre in pixels, multiplied by the root's x scale to give the
        // world position the knob is set to.
        return camPos * m_Root.localScale.x;
    }
    void move(Vector3 dir)
    {
        isMove = true;
        float eulerAngle = m_Camera.eulerAngles.y;
        // Stick x and y map to world x and z, turned by the camera's yaw so that pushing up moves
        // away from the camera.
        Vector3 realDir = Quaternion.Euler(0, eulerAngle, 0) * new Vector3(dir.x, 0, dir.y);
        realDir = realDir.normalized;
        // Normalizing makes speed independent of how far the knob is pushed; at speed 10 and 30
        // fps that is about 0.33 units per frame.
        realDir = realDir  * speed * Time.deltaTime;
        realDir.y = 0;
        m_MainRole.Move(realDir);
        m_MainRole.transform.forward = realDir.normalized;
    }
    void updateCamera()
    {
        m_Camera.position = m_MainRole.transform.position + m_CamOffset;
    }
    void stop()
    {
        isMove = false;
    }
}

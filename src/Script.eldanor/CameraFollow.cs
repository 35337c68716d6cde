/*
 * Moves the camera each LateUpdate toward a point offset from one of two targets, chosen by the UI
 * manager's view flags. In ball mode it follows target and lets the arrow keys pan. In user mode
 * it follows target1, which is first recentred on target and then moved by screen-edge mouse hover
 * and arrow or WASD keys. Scroll wheel, and in user mode PageUp and PageDown, scale the offset
 * within height checks of 15 and 100 while the menu is closed. Position changes are eased with
 * Lerp.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{

    public int     Boundary = 50; // distance from the bottom side of the window
    public Transform target;
    /// <summary>
    /// Free-moving focus point for user mode; placed on target on the first user-mode frame after
    /// ball mode.
    /// </summary>
    public Transform target1;
    public float     smoothing = 5f;
    /// <summary>
    /// cameraDistance is clamped to 5..25 and only feeds the zoom factor cameraDistance / 5, so
    /// each scroll step scales offset by 1 to 5.
    /// </summary>
    private float cameraDistanceMax = 25f;
    private float cameraDistanceMin = 5f;
    private float cameraDistance = 10f;
    private float scrollSpeed = 0.5f;
    public float speed = 2f;
    private bool isArrowMove =true;
    /// <summary>
    /// Set on every ball-mode frame so the next user-mode frame recentres target1 on target.
    /// </summary>
    bool Change = true;
    /// <summary>
    /// Captured once in Start from the scene layout; zooming scales this vector by positive
    /// factors, so its direction stays the same and only its length changes.
    /// </summary>
    private Vector3 offset;

   
    private StartGameScript sgObj;
    private UIManagerScript uimObj;
   
    private int theScreenWidth;
    private int theScreenHeight;
    // Use this for initialization
  

    void Start()
    {
        offset = transform.position - target.position;
        uimObj = GameObject.Find("UIManager").GetComponent<UIManagerScript>();
         sgObj = GameObject.Find("UIManager").GetComponent<StartGameScript>();
        theScreenWidth = Screen.width;
        theScreenHeight = Screen.height;
     


    }

    // Update is called once per frame
    void LateUpdate()
    {
      
        if (uimObj.isCameraOnBall)
        {
         
            // Uses a third of offset: with a starting offset of (0, 30, -30) the camera aims 10
            // above and 10 behind the ball.
            Vector3 targetCamPos = target.position + offset/3f;
            
           
           
            // Lerp with t = smoothing * deltaTime covers a fraction of the remaining gap each
            // frame, e.g. 5 * 0.02 = 0.1 at 50 fps; Vector3.Lerp clamps t to 1.
            transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);

            if (Input.GetAxis("Mouse ScrollWheel") != 0)
            {
                cameraDistance += Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;

                // In ball mode cameraDistance changes even while the menu is open; only the offset
                // change is blocked.
                cameraDistance = Mathf.Clamp(cameraDistance, cameraDistanceMin, cameraDistanceMax);

                if (!sgObj.isMenuOpen)
                {
                    if (Input.GetAxis("Mouse ScrollWheel") > 0)
                    {
                        // The factor at distance 10 is 2, so an offset height of 40 becomes 20.
                        // The height check runs before scaling, so one step can end below 15.
                        if (offset.y > 15.0f)
                        {
                            offset = offset / (cameraDistance / 5f);


                        }

                    }

                    if (Input.GetAxis("Mouse ScrollWheel") < 0)
                    {
                        if (offset.y < 100.0f)
                        {

                            // Scroll down multiplies by the same factor, so one step at distance
                            // 10 doubles the offset.
                            offset = offset * (cameraDistance / 5f);
                        }
                    }

                }
            }
            
            // Translate works in local space, so the arrows pan along the camera's own axes; the
            // next frame's Lerp pulls it back toward the target.
            if (isArrowMove)
            {
            if (Input.GetKey(KeyCode.RightArrow))
            {
                transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
            }
            if (Input.GetKey(KeyCode.LeftArrow))
            {
                transform.Translate(new Vector3(-speed * Time.deltaTime, 0, 0));
            }
            if (Input.GetKey(KeyCode.DownArrow))
            {
                transform.Translate(new Vector3(0, -speed * Time.deltaTime, 0));
            }
            if (Input.GetKey(KeyCode.UpArrow))
            {
                transform.Translate(new Vector3(0, speed * Time.deltaTime, 0));
            }

            }
            Change = true;
        }


        if (uimObj.isCameraOnUser)
        {
            if (Change)
            {
                target1.transform.position = target.position;
                Change = false;
            }
           

            // Within 25 pixels of the right, left or top edge, both the camera and target1 move.
            // Each vector is given in that object's own local axes, so the two are chosen
            // separately.
            if (((Input.mousePosition.x > theScreenWidth - 25)))
            {
                transform.Translate(new Vector3(-speed * Time.deltaTime, 0, speed * Time.deltaTime));
                target1.Translate(new Vector3(speed * Time.deltaTime, 0, -speed * Time.deltaTime));
               
            }
            if (Input.mousePosition.x < 0 + 25)
            {
                transform.Translate(new Vector3(speed * Time.deltaTime, 0, -speed * Time.deltaTime));
               target1.Translate(new Vector3(-speed * Time.deltaTime, 0, speed * Time.deltaTime));
            }
            if ((Input.mousePosition.y > theScreenHeight - 25))
            {
                transform.Translate(new Vector3(speed * Time.deltaTime, 0, speed * Time.deltaTime));
                 target1.Translate(new Vector3(speed * Time.deltaTime, 0, speed * Time.deltaTime));
            }
            // The bottom edge uses Boundary (50 by default) instead of 25 pixels.
            if (Input.mousePosition.y < 0 + Boundary)
            {
                transform.Translate(new Vector3(-speed * Time.deltaTime, 0, -speed * Time.deltaTime));
                target1.Translate(new Vector3(-speed * Time.deltaTime, 0, -speed * Time.deltaTime));

            }

            // Arrow keys and WASD repeat the right, left, bottom and top edge-scroll moves
            // exactly.
            if (isArrowMove)
            {
                if ((Input.GetKey(KeyCode.RightArrow)||Input.GetKey(KeyCode.D)))
                {
                    transform.Translate(new Vector3(-speed * Time.deltaTime, 0, +speed * Time.deltaTime));
                    target1.Translate(new Vector3(speed * Time.deltaTime, 0, -speed * Time.deltaTime));
                }
                if ((Input.GetKey(KeyCode.LeftArrow)|| Input.GetKey(KeyCode.A)))
                {
                    transform.Translate(new Vector3(speed * Time.deltaTime, 0, -speed* Time.deltaTime));
                    target1.Translate(new Vector3(-speed * Time.deltaTime, 0, +speed * Time.deltaTime));
                }
                if ((Input.GetKey(KeyCode.DownArrow)|| Input.GetKey(KeyCode.S)))
                {
                    transform.Translate(new Vector3(-speed * Time.deltaTime, 0, -speed * Time.deltaTime));
                    target1.Translate(new Vector3(-speed * Time.deltaTime, 0, -speed * Time.deltaTime));
                }
                if ((Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W)))
                {
                    transform.Translate(new Vector3(speed * Time.deltaTime, 0, speed* Time.deltaTime));
                    target1.Translate(new Vector3(speed * Time.deltaTime, 0, speed * Time.deltaTime));
                }

            }

     
                // The camera eases toward target1 plus a third of offset, so target1's position
                // decides where the view settles.
                Vector3 targetCamPos = target1.position + offset / 3f;

            transform.position = Vector3.Lerp(transform.position, targetCamPos, smoothing * Time.deltaTime);
            if (Input.GetKey(KeyCode.PageUp) && !sgObj.isMenuOpen&& offset.y>15.0f)
            {
                // Scales once per frame, not by deltaTime: from a height of 40 it stops after 34
                // frames at about 14.6, just under the limit checked before each step.
                offset = offset / 1.03f;
            }

            if (Input.GetKey(KeyCode.PageDown) && !sgObj.isMenuOpen && offset.y < 100.0f)
            {
                offset = offset * 1.03f;
            }
            // Unlike ball mode, the menu check here also keeps cameraDistance from changing.
            if (Input.GetAxis("Mouse ScrollWheel") != 0&&!sgObj.isMenuOpen)
            {
                cameraDistance += Input.GetAxis("Mouse ScrollWheel") * scrollSpeed;

                cameraDistance = Mathf.Clamp(cameraDistance, cameraDistanceMin, cameraDistanceMax);

                if (Input.GetAxis("Mouse ScrollWheel") > 0)
                {
                    if (offset.y > 15.0f)
                    {
                        offset = offset / (cameraDistance / 5f);


                    }

                }

                if (Input.GetAxis("Mouse ScrollWheel") < 0)
                {
                    if (offset.y < 100.0f)
                    {

                        offset = offset * (cameraDistance / 5f);
                    }
                }
            }
        }
    }
}

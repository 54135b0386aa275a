/*
 * Pans and zooms the camera from touch or mouse input, and does nothing once the game is won or
 * lost or while camera movement is disabled. Update uses touch handling on touch-capable platforms
 * other than WebGL, and mouse handling everywhere else. Both paths feed PanCamera and
 * ZoomingCamera, which share the last pan position and clamp the result to the configured limits.
 */
using UnityEngine;

public class CameaController : MonoBehaviour
{
    public float Y_ZoomSpeedTouch;
    public float Y_PanSpeedTouch;
    public float Y_ZoomSpeedMouse;

    public float[] Y_ZoomLimet;
    public float[] Y_XLimet;
    public float[] Y_YLimet;

    private Camera Y_Camera;
    private Vector3 Y_LastPanPosition;

    private Vector2[] Y_LastZoomPositions;


    private int Y_PanFingerId;

    private bool Y_ZoomingLastFrame;
    void Awake()
    {
        Y_Camera = GetComponent<Camera>();
    }

    // Update is called once per frame
    void Update()
    {
        if(GameController.GameIsOver || GameController.GameIsWin)
        {
            return;
        }

        if(!GameController.CameraCanMove)
        {
            return;
        }

        // WebGL takes the mouse path even on devices that report touch support.
        if (Input.touchSupported && Application.platform != RuntimePlatform.WebGLPlayer)
        {
            HandleTouch();
        }
        else
        {
            HandleMouse();
        }
    }


    void HandleTouch()
    {
        switch (Input.touchCount)
        {
            case 1:
                // One finger ends any pinch, so the next two-finger touch starts from fresh
                // positions.
                Y_ZoomingLastFrame = false;

                Touch interaction = Input.GetTouch(0);

                if(interaction.phase == TouchPhase.Began)
                {
                    Y_LastPanPosition = interaction.position;
                    Y_PanFingerId = interaction.fingerId;
                }
                else if(interaction.fingerId == Y_PanFingerId && interaction.phase == TouchPhase.Moved)
                {
                    PanCamera(interaction.position);
                }

                break;

            case 2:
                Vector2[] newPositions = new Vector2[]{Input.GetTouch(0).position, Input.GetTouch(1).position};

                // The first pinch frame only records positions, since comparing against stale ones
                // from an earlier pinch would jump the zoom.
                if(!Y_ZoomingLastFrame)
                {
                    Y_LastZoomPositions = newPositions;
                    Y_ZoomingLastFrame = true;
                }
                else
                {
                    float newDistance = Vector2.Distance(newPositions[0], newPositions[1]);

                    float oldDistance = Vector2.Distance(Y_LastZoomPositions[0], Y_LastZoomPositions[1]);

                    // Spreading the fingers gives a positive offset that narrows the field of
                    // view: going from 200 to 230 pixels apart at speed 0.1 lowers it by 3
                    // degrees.
                    float offset = newDistance - oldDistance;

                    ZoomingCamera(offset, Y_ZoomSpeedTouch);

                    Y_LastZoomPositions = newPositions;
                }
                break;

            default:
                Y_ZoomingLastFrame = false;
                break;
        }
    }

    void HandleMouse()
    {
        if(Input.GetMouseButtonDown(0))
        {
            Y_LastPanPosition = Input.mousePosition;
        }
        else if(Input.GetMouseButton(0))
        {
            PanCamera(Input.mousePosition);
        }

        float Offset = Input.GetAxis("Mouse ScrollWheel");

        ZoomingCamera(Offset, Y_ZoomSpeedMouse);
    }

    void PanCamera ( Vector3 NewPanPosition)
    {
        // Old minus new moves the camera against the drag. On a full-screen camera 1000 pixels
        // wide, dragging 100 pixels right gives -0.1, and a pan speed of 20 moves the camera 2
        // units toward negative x.
        Vector3 Offset = Y_Camera.ScreenToViewportPoint(Y_LastPanPosition - NewPanPosition);
        Vector3 Move = new Vector3(Offset.x * Y_PanSpeedTouch , 0, Offset.y * Y_PanSpeedTouch);

        transform.Translate(Move,Space.World);

        Vector3 Pos = transform.position;

        // Index 0 of each limit array is the minimum and index 1 the maximum; screen y drives
        // world z, so Y_YLimet bounds z.
        Pos.x = Mathf.Clamp(transform.position.x, Y_XLimet[0],Y_XLimet[1]);
        Pos.z = Mathf.Clamp(transform.position.z, Y_YLimet[0],Y_YLimet[1]);

        transform.position = Pos;

        Y_LastPanPosition = NewPanPosition;
    }

    void ZoomingCamera ( float ZoomingAmount, float ZoomingSpeed)
    {
        if(ZoomingAmount == 0f)
        {
            return;
        }

        Y_Camera.fieldOfView = Mathf.Clamp(Y_Camera.fieldOfView - ZoomingAmount * ZoomingSpeed,Y_ZoomLimet[0],Y_ZoomLimet[1]);
    }
}

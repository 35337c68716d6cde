/*
 * Switches a camera toggle between ball and user views. Exactly one of the two buttons stays
 * interactable and the two flags stay opposite. A menu panel is slid in and out by flipping an
 * Animator bool.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIManagerScript : MonoBehaviour
{
    public bool isCameraOnBall;

    public bool isCameraOnUser;

    public Animator contentPanel;
    public Button ballCam;
    public Button userCam;

    public void ToggleMenu()
    {
        contentPanel.enabled = true;

        bool isHidden = contentPanel.GetBool("isHidden");
        contentPanel.SetBool("isHidden", !isHidden);
    }

	// Use this for initialization
	void Start () {

        // 카메라가 유저에 있으면 활성화가 되지 않게 interactable을 false로 만들어놨다.
        isCameraOnUser = true;
        userCam.interactable = false;

        // contentPanel의 RectTransform 불러오기
        RectTransform t = contentPanel.gameObject.transform as RectTransform;
        // t의 위치를 불러오기
        Vector2 pos = t.anchoredPosition;
        // Moving the anchored position down by the panel's own height puts it one full height
        // below its anchor, so a 300-high panel at y 0 ends at y -300.
        pos.y -= t.rect.height;
        t.anchoredPosition = pos;

    }



    
    public void CameraOnBall()
    {
        ballCam.interactable = false;
        userCam.interactable = true;
        isCameraOnBall = true;
        isCameraOnUser = false;
    }

    public void CameraOnUser()
    {
        ballCam.interactable = true;
        userCam.interactable = false;
        isCameraOnUser = true;
        isCameraOnBall = false;
    }
}

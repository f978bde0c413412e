/*
 * Moves the player by dragging. For touch, each Moved phase shifts the player by the finger's
 * world-space movement times speed and keeps the old value on any axis that would leave the screen
 * or that the mode locks. With the mouse, which runs only when isAndroid is false, the player
 * jumps to the pointer on the allowed axes. Touching any trigger collider sends PlayerDie to
 * gameManager.
 */
using UnityEngine;

public class PlayerTouchController : MonoBehaviour
{
    const int MoveX = 0;
    const int MoveY = 1;
    const int MoveXY = 2;
   
    public GameObject gameManager;
    
    bool isDrag = false;
    static Vector3 preTouchPoint;
    static Vector3 touchPoint;
    static Vector3 playerPosition;
    static Vector3 chk;
    float sceeenRealWidth;
    float screenRealHeight;

    int gameType;
    float speed = 1.8F;

    bool isMouseDrag = false;
    float deltaX;
    float deltaY;

    bool isAndroid= true;
    int moveType=MoveXY;
    
    // Use this for initialization
    void Start()
    {
        float touch = MenuManager.touch;
        // Maps the menu's touch value to speed: 0.5 gives 1.8, 0 gives 0.9 and 1 gives 2.7.
        speed =1.8F+1.8F*(touch-0.5F);
        Debug.Log(speed);
        screenRealHeight = Camera.main.pixelHeight;
        sceeenRealWidth = Camera.main.pixelWidth;
        // Types 1 and 2 lock movement to X or Y; any other type keeps free movement.
        gameType = PlayerPrefs.GetInt("type");
        Debug.Log("isAndroid:" + isAndroid);

        if (gameType == 1)
        {
            moveType = MoveX;
        }
        else if (gameType == 2)
        {
            moveType = MoveY;
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        gameManager.SendMessage("PlayerDie", other);
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.touchCount > 0)
        {
            TouchMove(Input.GetTouch(0));
        }

        if(Input.GetMouseButtonDown(0)){
            isMouseDrag = true;
        }
        if(Input.GetMouseButtonUp(0)){
            isMouseDrag = false;
        }
        if (isMouseDrag && !isAndroid)
        {
            var mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            var newPosition = transform.position;

            if (moveType == MoveX)
            {
                newPosition.x = mousePoint.x;
            }
            else if (moveType == MoveY)
            {
                newPosition.y = mousePoint.y;
            }
            else if (moveType == MoveXY)
            {
                newPosition.x = mousePoint.x;
                newPosition.y = mousePoint.y;
            }
            transform.position = newPosition;
        }
    }

    void TouchMove(Touch touch)
    {
        touchPoint = Camera.main.ScreenToWorldPoint(touch.position);

        switch (touch.phase)
        {
            case TouchPhase.Began:
                isDrag = true;
                preTouchPoint = touchPoint;
                break;
            case TouchPhase.Moved:
                if (isDrag)
                {
                    // Delta is old minus new point, so subtracting it moves the player the same
                    // way as the finger. Finger x from 1.0 to 1.5 at speed 1.8 gives delta -0.9,
                    // and the player moves +0.9.
                    deltaX = (preTouchPoint.x - touchPoint.x) * speed;
                    deltaY = (preTouchPoint.y - touchPoint.y) * speed;
                    playerPosition = transform.position;
                    playerPosition.x = playerPosition.x - deltaX;
                    playerPosition.y = playerPosition.y - deltaY;

                    // The proposed position is checked in pixels; an axis that would go off screen
                    // keeps its current value, so the player slides along an edge rather than
                    // stopping.
                    chk = Camera.main.WorldToScreenPoint(playerPosition);

                    if (chk.x < 0 || chk.x > sceeenRealWidth || moveType==MoveY)
                        playerPosition.x = transform.position.x;
                    if (chk.y < 0 || chk.y > screenRealHeight || moveType == MoveX)
                        playerPosition.y = transform.position.y;
                    transform.position = playerPosition;
                    // Updated even when an axis was rejected, so the next delta counts only new
                    // finger motion.
                    preTouchPoint = touchPoint;
                }
                break;
            case TouchPhase.Ended:
                isDrag = false;
                break;
        }

    }
}

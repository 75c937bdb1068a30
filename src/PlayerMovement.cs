/*
 * First-person controller run each frame. It builds horizontal velocity from the input axes
 * relative to the body's facing and keeps the vertical speed across frames for jumps and gravity.
 * It then moves the CharacterController and applies mouse look, and mirrors the running, jumping
 * and grounded states into the Animator and public flags.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float walkSpeed = 6f;
    public float runSpeed = 12f;
    public float jumpPower = 7f;
    public float gravity = 10f;

    // Camera
    public Camera playerCamera;
    public float lookSpeed = 2f;
    public float lookXLimit = 45f;
    /// <summary>
    /// Camera pitch in degrees, accumulated across frames.
    /// </summary>
    float rotationX = 0;

    // Controller
    public float defaultHeight = 2f;
    public float crouchHeight = 1f;
    public float crouchSpeed = 3f;

    // Movement
    Vector3 moveDirection = Vector3.zero;
    CharacterController characterController;
    bool canMove = true;

    // Animations
    public Animator playerAnim;
    public bool IsGrounded;
    public bool IsRunning;
    public bool IsJumping;

    public AudioSource jump_sound;
    

    // Start is called before the first frame update
    void Start()
    {
        characterController = GetComponent<CharacterController>();

        // lock the mouse
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }



    // Update is called once per frame
    void Update()
    {
        
        // direction
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Vector3 right = transform.TransformDirection(Vector3.right);

        bool isRunning = Input.GetKey(KeyCode.LeftShift);

        // movment speed
        float curSpeedX = canMove ? (isRunning ? runSpeed : walkSpeed) * Input.GetAxis("Vertical") : 0;
        // The Vertical axis drives forward speed and Horizontal drives strafing; with Shift held
        // and full forward input, that is 12 units per second by default.
        float curSpeedY = canMove ? (isRunning ? runSpeed : walkSpeed) * Input.GetAxis("Horizontal") : 0;

        // variable for movment
        float movementDirectionY = moveDirection.y;

        // get movemnt keys
        moveDirection = (forward * curSpeedX) + (right * curSpeedY);

        // Animations - is running
        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
        {
            // The running animation follows the raw WASD keys, not the axes or Shift, so it also
            // plays while walking.
            playerAnim.SetBool("IsRunning", true);
            IsRunning = true;
        }
        else
        {
            playerAnim.SetBool("IsRunning", false);
            IsRunning = false;
        }

        // jumping
        if (Input.GetButton("Jump") && canMove && characterController.isGrounded)
        {
            // isGrounded reflects the previous Move call, so a jump can only start from the
            // ground; the vertical speed is set, not added.
            moveDirection.y = jumpPower;
            jump_sound.Play();
            playerAnim.SetBool("IsJumping", true);
            IsJumping = true;
        }
        else
        {
            // Carrying over last frame's vertical speed lets gravity keep accumulating.
            moveDirection.y = movementDirectionY;
        }
        
        // gravity
        if (!characterController.isGrounded)
        {
            // Example: with gravity 10 and jumpPower 7, the jump peaks after 0.7 seconds.
            moveDirection.y -= gravity * Time.deltaTime;
            // IsJumping is cleared as soon as the controller is airborne.
            playerAnim.SetBool("IsJumping", false);
            IsJumping = false;
            playerAnim.SetBool("IsGrounded", false);
            IsGrounded = false;
        }
        else
        {
            playerAnim.SetBool("IsGrounded", true);
            IsGrounded = true;
        }

        //move
        characterController.Move(moveDirection* Time.deltaTime);


        if (canMove)
        {
            // mouse look
            rotationX += -Input.GetAxis("Mouse Y") * lookSpeed;
            // With the default lookXLimit of 45, pitch stays between -45 and 45 degrees.
            rotationX = Mathf.Clamp(rotationX, -lookXLimit, lookXLimit);
            playerCamera.transform.localRotation = Quaternion.Euler(rotationX, 0, 0);
            // Yaw turns the whole body, so next frame's forward and right follow the view, while
            // pitch turns only the camera.
            transform.rotation *= Quaternion.Euler(0, Input.GetAxis("Mouse X") * lookSpeed, 0);
        }

    }
}

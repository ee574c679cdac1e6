using UnityEngine;

public class playerMovement : MonoBehaviour
{
    public float speed = 5.0f; // Speed of the player movement
    public float rotationSpeed = 700f; // Speed of the player rotation
    private Vector3 moveDirection = Vector3.zero; // Direction of player movement
    private CharacterController characterController; // Character Controller component
    public Canvas AIScreen;

    public Animator anim;

    void Start() {
        characterController = GetComponent<CharacterController>(); // Get the Character Controller component
        anim = GetComponent<Animator>();
        // Needs a legacy Animation component holding a "handResume" clip, which plays once.
        GetComponent<Animation>()["handResume"].wrapMode = WrapMode.Once;
    }

    /// <summary>
    /// Clamping keeps diagonal input such as (1,0,1), length about 1.41, at length 1 so it is not
    /// faster. SimpleMove adds gravity and takes speed in units per second. Rotation is skipped on
    /// zero input, which has no facing. rotationSpeed is in degrees per second.
    /// </summary>
    void Update() {
        // Get input axes from the keyboard (WASD keys)
        float moveX = Input.GetAxis("Horizontal");
        float moveZ = Input.GetAxis("Vertical");

        // Calculate the movement direction
        Vector3 movement = new Vector3(moveX, 0, moveZ);

        // Limiting player speed
        movement = Vector3.ClampMagnitude(movement, 1);

        // Apply the movement to the Character Controller
        characterController.SimpleMove(movement * speed);

        // Rotate the player object in the direction of movement
        if (movement != Vector3.zero)
        {
            // Calculate the rotation
            Quaternion toRotation = Quaternion.LookRotation(movement, Vector3.up);

            // Smoothly rotate towards the target rotation
            transform.rotation = Quaternion.RotateTowards(transform.rotation, toRotation, rotationSpeed * Time.deltaTime);
        }
    }
    

    private void OnCollisionEnter(Collision col) {
        if (col.gameObject.tag == "Toren.AI") {
            AIScreen.gameObject.SetActive(true);
            GetComponent<Animation>().Play("handResume");
            // Freezes scaled time until AIRecruiter sets it back to 1 when the conversation ends.
            Time.timeScale = 0;
        }
    }
}

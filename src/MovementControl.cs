/*
 * Moves the player's CharacterController. A caller picks TPSMovement, FPSMovement, StepForward or
 * KnockBack each frame. Each of these sets the shared direction vector, runs Slide and Gravity,
 * and calls Move. While grounded, Update records the time and runs SlopeCheck at most
 * framesPerSecond times a second. SlopeCheck refreshes slide, slideVector, slidePower and slopeUp,
 * which Slide and Gravity read. The collider switches between the stand size captured in Start and
 * the serialized crouch size.
 */
using UnityEngine;

public class MovementControl : MonoBehaviour
{
    public CharacterController cController;

    //optional structure
    protected Vector3 direction = Vector3.zero;
    private float speedMultiplier = 1f;

    //determine animation
    private int baseAnimation;

    //Cached vars
    private Transform cam;

    //Infos
    //Animation Smooth
    [SerializeField]
    private float framesPerSecond = 15f;
    private bool oneTimer;
    private float timeStep;
    private float frameCounter;
    [SerializeField]
    private float debugGravity;

    //Func Stuffs
    private float speedModifier = 1f;
    private float slopeForce = 10f;
    [SerializeField]
    private float slopeLimit = 35f;

    //Slope Slide
    [SerializeField]
    private Transform slopeDirection;
    private PlayerCharacter entity;
    protected float spherehitdistance;
    protected float rayhitdistance;
    private Vector3 cStandCenter;
    private float cStandHeight;
    private float cStandRadius;
    private bool slide;
    private float slidePower;
    private float slopeUp;
    private Vector3 slideVector;
    private float grounded;
    private bool isJumping;
    [SerializeField]
    private float speed;
    [SerializeField]
    private float jumpSpeed;
    [SerializeField]
    private float gravity;

    //Collider Size -Chumbado-
    [SerializeField]
    private Vector3 cCrouchCenter;
    [SerializeField]
    private float cCrouchHeight;
    [SerializeField]
    private float cCrouchRadius;

    //Jump Bug fix
    private float jumpDelay;

   
    //Layer Mask
    [SerializeField]
    private LayerMask ignorePlayer;

    void Start()
    {
        //Cache
        cam = Camera.main.GetComponent<CameraController>().directionalHelper;

        entity = GetComponent<PlayerCharacter>();
        cController = GetComponent<CharacterController>();

        slopeDirection = transform.Find("SlopeDirection");

        // SlopeCheck waits until frameCounter reaches timeStep; at 15 per second that is about
        // every 0.067 seconds.
        timeStep = 1f / framesPerSecond;

        //Collider Size Stores
        if (cController != null)
        {
            // The starting collider size becomes the stand size that ColliderSize restores after
            // crouching or jumping.
            cStandCenter = cController.center;
            cStandHeight = cController.height;
            cStandRadius = cController.radius;
        }
    }

    void Update()
    {
        frameCounter += Time.deltaTime;

        if( cController.isGrounded )
        {
            // grounded holds the last time the controller touched ground; IsFalling measures from
            // it, and only this line clears isJumping.
            grounded = Time.time;
            isJumping = false;
            SlopeCheck();
        }

        // Shows the current gravity step in the Inspector through a serialized field.
        debugGravity = Gravity();
    }

    /// <summary>
    /// Third-person move. On the ground, run doubles speed and clears the crouch flag passed by
    /// ref, crouch uses 0.3 and the crouch collider, and walking uses 1. For example, speed 5 with
    /// speedmod 1 while running gives 10 units per second for unit input.
    /// </summary>
    public void TPSMovement(Vector3 inputs, ref bool crouch, bool run, bool jumping, float speedmod)
    {
        //Movement 

        float speedMove = speed * speedModifier * speedmod;

        if (cController.isGrounded)
        {
            if (run)
            {
                ColliderSize(cStandCenter, cStandHeight, cStandRadius);
                speedMultiplier = 2.0f;
                baseAnimation = 0;
                crouch = false;
            }
            else if (crouch)
            {
                ColliderSize(cCrouchCenter, cCrouchHeight, cCrouchRadius);
                speedMultiplier = 0.3f;
                baseAnimation = 1;
            }
            else
            {
                ColliderSize(cStandCenter, cStandHeight, cStandRadius);
                speedMultiplier = 1f;
                baseAnimation = 0;
            }
            // Assigning direction on the ground replaces last frame's vector, which resets the
            // fall speed built up by gravity.
            direction = inputs * (speedMove * speedMultiplier); 
           
        }
        
        //Transform orientation
        if (!IsFalling())
        {
            if (inputs.sqrMagnitude >= 0.01f)
            {
                // The body turns toward the input only when its length is at least 0.1, easing by
                // 10 times deltaTime per frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(inputs), Time.deltaTime * 10f);
            }
            Slide();
            

            // A jump needs no jump in progress and at least 0.1 seconds since the last one;
            // jumpDelay grows at the end of every call.
            if (jumping && !isJumping && jumpDelay >= 0.1f)
            {
                direction.y = jumpSpeed;
                isJumping = true;
                ColliderSize(cStandCenter, cStandHeight, cStandRadius);
                jumpDelay = 0f;
            }
        }
        else
        {
            // In the air, momentum carries on and input adds a small horizontal push of 2 times
            // input per second.
            ColliderSize(cStandCenter, cStandHeight, cStandRadius);
          


            Vector3 newDir = inputs;
            newDir.y = 0;
            newDir *= 2;

            direction += newDir * Time.deltaTime;
         
        }

        // Gravity is subtracted per call, so vertical speed keeps growing in the air until a
        // grounded frame reassigns direction.
        direction.y -= Gravity();

        cController.Move(direction * Time.deltaTime);

        jumpDelay += Time.deltaTime;
    }

    /// <summary>
    /// First-person variant of TPSMovement. Running multiplies speed by 1.5, and air control adds
    /// speed times 0.6 times input per second. The body always faces look instead of the input
    /// direction.
    /// </summary>
    public void FPSMovement(Vector3 inputs, Vector3 look, ref bool crouch, bool run, bool jumping, float speedmod )
    {
        //Movement 

        float speedMove = speed * speedModifier * speedmod;

        if (cController.isGrounded)
        {           
            if (run)
            {
                ColliderSize(cStandCenter, cStandHeight, cStandRadius);
                speedMultiplier = 1.5f;
                baseAnimation = 0;
                crouch = false;
            }
            else if (crouch)
            {
                ColliderSize(cCrouchCenter, cCrouchHeight, cCrouchRadius);
                speedMultiplier = 0.3f;
                baseAnimation = 1;
            }
            else
            {
                ColliderSize(cStandCenter, cStandHeight, cStandRadius);
                speedMultiplier = 1f;
                baseAnimation = 0;
            }
            direction = inputs * (speedMove * speedMultiplier);
        }

        //Transform orientation
        if (!IsFalling())
        {
            Slide();

            if (jumping && !isJumping && jumpDelay >= 0.1f )
            {
                direction.y = jumpSpeed;
                isJumping = true;
                ColliderSize(cStandCenter, cStandHeight, cStandRadius);
                jumpDelay = 0f;
            }
        }
        else 
        {
            ColliderSize(cStandCenter, cStandHeight, cStandRadius);



            Vector3 newDir = inputs;
            newDir.y = 0;
            newDir = newDir * speed * 0.6f ;
          
            direction += newDir * Time.deltaTime;

        }

        transform.rotation = Quaternion.LookRotation(look);

        //gravity
        direction.y -= Gravity();

        cController.Move(direction * Time.deltaTime);

        jumpDelay += Time.deltaTime;
    }

    /// <summary>
    /// Pushes the body along its forward axis at the given speed for one frame, with slide and
    /// gravity but no stance or jump handling. direction is fully replaced, so earlier fall speed
    /// is dropped.
    /// </summary>
    public void StepForward(float speed)
    {
        direction = transform.forward * speed;

        Slide();

        direction.y -= Gravity();

        cController.Move(direction * Time.deltaTime);
    }

    /// <summary>
    /// Only the height is compared, so a size with the same height as the current one is not
    /// applied; stand and crouch sizes need different heights.
    /// </summary>
    protected void ColliderSize(Vector3 center, float height, float radius)
    {
        if (cController.height != height)
        {
            cController.center = center;
            cController.height = height;
            cController.radius = radius;
        }
    }


    /// <summary>
    /// Falling means more than 0.35 seconds since last grounded, or any time off the ground once a
    /// jump started. For example, walking off a ledge at time 10 counts as falling after 10.35.
    /// </summary>
    public bool IsFalling()
    {
        float compareTime = grounded + 0.35f;
        if(isJumping)
        {
            compareTime = grounded;
        }

        return (Time.time > compareTime);
    }

    /// <summary>
    /// When grounded on a slope (slopeUp above 0.001), not sliding and not jumping, gravity is
    /// multiplied by slopeForce 10 to press the controller onto the incline.
    /// </summary>
    private float Gravity()
    {
        if(cController.isGrounded && !slide && slopeUp > 0.001f && !isJumping)
        {
            return (gravity * slopeForce * Time.deltaTime);
        }
        else
        {
            return gravity * Time.deltaTime;
        }
    }

    private void SlopeCheck()
    {
        if (frameCounter >= timeStep )
        {
            Vector3 pos = transform.TransformPoint(cController.center);

            // A sphere of the controller's radius is cast down from its center over center.y plus
            // 0.3 to find ground. A thin 0.03 sphere then samples the normal directly under the
            // center.
            if (Physics.SphereCast(pos, cController.radius, Vector3.down, out RaycastHit hitInfo, cController.center.y + 0.3f, ignorePlayer))
            {
                Vector3 normal = hitInfo.normal;

                if(Physics.SphereCast(pos, 0.03f, Vector3.down, out RaycastHit secondHit, cController.center.y + 0.35f, ignorePlayer))
                {
                    normal = secondHit.normal;
                }

                // If the thin cast misses, normal stays the wide hit's, which alone sets the angle
                // and slopeUp.
                Vector3 resultingNormal = (hitInfo.normal + normal).normalized;

                // Averaging the two normals softens edges; flat ground under the center and a 40
                // degree face under the rim give about 20 degrees.
                float angle = Vector3.Angle( resultingNormal, Vector3.up);

                slide = angle > slopeLimit;

                spherehitdistance = hitInfo.distance;
                // If the thin cast missed, secondHit keeps its default value and this distance is
                // 0.
                rayhitdistance = secondHit.distance;
                

                if(slopeDirection != null)
                {
                    // rightOfSlope runs across the slope, and crossing it with the normal gives
                    // the in-plane up-slope direction. SlopeDirection is turned along it, so
                    // slideVector, its reverse at 6, points down the slope.
                    Vector3 rightOfSlope = Vector3.Cross(resultingNormal, Vector3.up);

                    slopeDirection.rotation = Quaternion.FromToRotation(transform.up, Vector3.Cross(rightOfSlope, resultingNormal));

                    slideVector = slopeDirection.up * 6f * -1;
                   
                    
                }

                else
                {
                    // Without the child, the slide follows the normal's horizontal lean at 6 and
                    // pushes down by twice the normal's vertical part.
                    slideVector = resultingNormal * 6f;
                    slideVector.y = resultingNormal.y * -1 * 2f;
                }

                // slidePower grows each check by the angle over the controller's slopeLimit times
                // the gravity step and stays within 0 to 1. For example, 40 degrees over a limit
                // of 45 with a 0.3 step adds about 0.27.
                slidePower += angle / cController.slopeLimit * Gravity();
                slidePower = Mathf.Clamp01(slidePower);

                //Verify how much is up
                slopeUp = 1 - normal.y;
            }
            else
            {
                // With no ground under the casts, slide state clears and both distances report the
                // full cast length.
                slide = false;

                spherehitdistance = cController.center.y + 0.3f;
                rayhitdistance = cController.center.y + 0.3f;

                slidePower = 0;
                slopeUp = 0;
            }

            // The counter resets only after a check, so checks are at least timeStep apart.
            frameCounter = 0;
        }
    }

    public void KnockBack(Vector3 knockBackDirection, bool fall, Vector3 look)
    {
        // Knockback replaces direction for this frame, then slide and gravity apply as in the
        // other moves.
        direction = knockBackDirection;
        Slide();

        //gravity
        direction.y -= Gravity();

        cController.Move(direction * Time.deltaTime);
    }

    private void Slide()
    {
        if (slide)
        {
            //desligando caso o player não se mova mais
            // A full-power slide with the body stuck still resets, so the player is not pinned to
            // a wall.
            if (slidePower >= 1f && cController.velocity.sqrMagnitude <= 0.01f)
            {
                slidePower = 0f;
            }

            // slidePower sets the blend; at 0.5 the motion is halfway between the input motion and
            // slideVector.
            direction = Vector3.Lerp(direction, slideVector, slidePower);
        }
        else
        {
            // Off a steep slope slidePower drops to zero, so the next slide builds up from
            // nothing.
            slidePower = 0;
        }
    }

    private void OnDrawGizmosSelected()
    {
    }

}

/*
 * Moves the pet from the on-screen joystick through a CharacterController, keeping Animator bools
 * and the PetInit trail in step with that movement. Jump and Fly take control away and run timed
 * chains of coroutines that raise the pet, carry it forward, then hand control back. Dash raises
 * speed for a while and then has a cooldown, and Walk toggles a slow speed. Sleeping, eating and
 * pooing flags, set and cleared by their paired methods, stop all input-driven and airborne
 * movement while set.
 */
using UnityEngine;
using System.Collections;
using TouchControlsKit;

public class SP_PetController : MonoBehaviour
{
    Transform petTransform;
    Animator m_Animator;
    CharacterController m_Controller;

    Vector3 moveDir;

    /// <summary>
    /// Looked up on the same GameObject in Start. Update calls it whenever the movement state
    /// flips.
    /// </summary>
    PetInit m_Pet;

    /// <summary>
    /// canControl is false during a jump or fly sequence. dashing stays true through both the dash
    /// and its cooldown.
    /// </summary>
    bool dashing, jumping, flying, canControl;

    public bool walking, isSleeping, isEating, isPooing;

    float moveSpeed, flyHeight;

    void Start()
    {
        petTransform = GetComponent<Transform>();
        m_Controller = GetComponent<CharacterController>();
        m_Animator = GetComponent<Animator>();

        m_Pet = GetComponent<PetInit>();

        canControl = true;
        // 3.7 is the normal run speed that Walk and StopDashing restore.
        moveSpeed = 3.7f;
        flyHeight = 0.0f;
    }

    void Update()
    {
        // Input drives the pet only while it is controllable and not sleeping, pooing or eating.
        if (canControl && !isSleeping && !isPooing && !isEating)
        {
            float h = TCKInput.GetAxis("Joystick0", EAxisType.Horizontal);
            float v = TCKInput.GetAxis("Joystick0", EAxisType.Vertical);

            moveDir = new Vector3(h, 0, v);

            if (moveDir != Vector3.zero)
            {
                // Turns a fraction of the way toward the stick direction each frame: at 60 fps,
                // 16/60 ≈ 0.27 of the remaining angle.
                Quaternion rotation = Quaternion.LookRotation(moveDir * 1.0f);
                petTransform.rotation = Quaternion.Slerp(petTransform.rotation, rotation, Time.deltaTime * 16.0f);

                // The direction is normalized, so any stick tilt moves at full moveSpeed; tilt
                // (0.3, 0) still gives 3.7 units per second.
                m_Controller.Move(moveDir.normalized * Time.deltaTime * moveSpeed);

                // Moving and Walking are kept exclusive. The trail is switched on only when one of
                // them turns from false to true, not every frame.
                if (!walking)
                {
                    if (m_Animator.GetBool("Walking")) m_Animator.SetBool("Walking", false);

                    if (!m_Animator.GetBool("Moving"))
                    {
                        m_Animator.SetBool("Moving", true);
                        m_Pet.SetTrailOn();
                    }
                }
                else
                {
                    if (m_Animator.GetBool("Moving")) m_Animator.SetBool("Moving", false);

                    if (!m_Animator.GetBool("Walking"))
                    {
                        m_Animator.SetBool("Walking", true);
                        m_Pet.SetTrailOn();
                    }
                }

                // Clears a Dashing bool left set when no dash is active.
                if (!dashing && m_Animator.GetBool("Dashing"))
                {
                    m_Animator.SetBool("Dashing", false);
                    m_Pet.SetTrailOn();
                }
            }
            else
            {
                if (!walking)
                {
                    if (m_Animator.GetBool("Moving"))
                    {
                        m_Animator.SetBool("Moving", false);
                        m_Pet.SetTrailOff();
                    }
                }
                else
                {
                    if (m_Animator.GetBool("Walking"))
                    {
                        m_Animator.SetBool("Walking", false);
                        m_Pet.SetTrailOff();
                    }
                }

                if (!dashing && m_Animator.GetBool("Dashing"))
                {
                    m_Animator.SetBool("Dashing", false);
                    m_Pet.SetTrailOff();
                }
            }
        }
        else if (!canControl && !isSleeping && !isPooing && !isEating)
        {
            // During a jump or fly sequence the stick is ignored. moveDir keeps its last
            // horizontal input and gets flyHeight as y, so the pet rises while jumping is true.
            if (jumping)
            {
                moveDir.y = flyHeight;
                m_Controller.Move(moveDir * Time.deltaTime);
            }

            if (flying)
            {
                // While flying, the pet also drifts along its facing, flattened to the ground
                // plane, at 4 units per second.
                m_Controller.Move(new Vector3(petTransform.forward.x, 0.0f, petTransform.forward.z) * Time.deltaTime * 4.0f);
            }
        }

        // Runs in every state, including sleeping; SimpleMove applies the engine's gravity itself.
        m_Controller.SimpleMove(Vector3.down * 9.81f * Time.deltaTime);
    }

    void Jump()
    {
        // canControl stays false for the whole sequence, so repeated calls are refused until
        // StopFlying runs.
        if (canControl && !jumping && !flying)
        {
            canControl = false;

            flying = false;
            jumping = false;

            m_Animator.SetBool("Moving", false);
            m_Animator.SetBool("Jumping", true);

            // Coroutines started by string can be stopped by name, so any leftover step of an
            // earlier jump is cancelled before the new chain starts.
            StopCoroutine("StopJump");
            StopCoroutine("StartJump");
            StopCoroutine("MidJump");
            StopCoroutine("StopFlying");

            // Timeline from the call: the rise begins at 0.9 s and ends at 1.2 s (MidJump).
            // Control returns at 1.4 s (StopFlying), and the Jumping animation ends at 1.6 s
            // (StopJump).
            StartCoroutine("StartJump", 0.9f);
            StartCoroutine("StopFlying", 1.4f);
        }
    }

    IEnumerator StartJump(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        flyHeight = 3.7f;
        jumping = true;
        flying = true;

        StartCoroutine("MidJump", 0.3f);
    }

    IEnumerator MidJump(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        jumping = false;

        StartCoroutine("StopJump", 0.4f);
    }

    IEnumerator StopJump(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        m_Animator.SetBool("Jumping", false);
    }

    IEnumerator StopFlying(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        canControl = true;
        flying = false;
    }

    void Dash()
    {
        // Dash is refused while walking, while airborne, or during a dash and its cooldown.
        if (canControl && !walking && !dashing && !jumping && !flying)
        {
            dashing = true;
            m_Animator.SetBool("Dashing", true);
            moveSpeed = 6.0f;

            // Full cycle: 3 s at speed 6, then 2 s more before dashing clears and a new dash is
            // allowed.
            StartCoroutine("StopDashing", 3.0f);
        }
    }

    IEnumerator StopDashing(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        moveSpeed = 3.7f;
        m_Animator.SetBool("Dashing", false);

        StartCoroutine("RestartDashing", 2.0f);
    }

    IEnumerator RestartDashing(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        dashing = false;
    }

    void Walk()
    {
        // Toggles between a slow walk at speed 1.0 and the normal 3.7. It is refused while dashing
        // (including the cooldown), jumping or flying.
        if (canControl && !walking && !dashing && !jumping && !flying)
        {
            walking = true;
            moveSpeed = 1.0f;
        }
        else if (canControl && walking && !dashing && !jumping && !flying)
        {
            walking = false;
            moveSpeed = 3.7f;
        }
    }

    void Fly()
    {
        if (canControl && !jumping && !flying)
        {
            canControl = false;

            flying = false;
            jumping = false;

            m_Animator.SetBool("Moving", false);
            m_Animator.SetBool("Jumping", true);

            StopCoroutine("StopJump1");
            StopCoroutine("StartJump1");
            StopCoroutine("MidJump1");
            StopCoroutine("StopFlying1");

            // Same chain as Jump, with its own coroutine names and longer timings. The pet rises
            // at 5 units/s from 0.9 s to 1.9 s, control returns at 1.95 s, and the Jumping
            // animation turns off at 2.1 s.
            StartCoroutine("StartJump1", 0.9f);
            StartCoroutine("StopFlying1", 1.95f);
        }
    }

    IEnumerator StartJump1(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        flyHeight = 5.0f;
        jumping = true;
        flying = true;

        StartCoroutine("MidJump1", 1.0f);
    }

    IEnumerator MidJump1(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        jumping = false;

        StartCoroutine("StopJump1", 0.2f);
    }

    IEnumerator StopJump1(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        m_Animator.SetBool("Jumping", false);
    }

    IEnumerator StopFlying1(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        canControl = true;
        flying = false;
    }

    void Go_Sleep()
    {
        Debug.Log("Going to sleep");
        // While set, Update skips all input and airborne movement until Wake_Up clears it.
        isSleeping = true;
        m_Animator.SetBool("Sleeping", true);
    }

    void Wake_Up()
    {
        Debug.Log("Waking up");
        isSleeping = false;
        m_Animator.SetBool("Sleeping", false);
    }
    
    void Do_Poo()
    {
        Debug.Log("Going to poo");
        isPooing = true;
        m_Animator.SetBool("Pooing", true);
    }

    void Stop_Poo()
    {
        Debug.Log("Stop poo");
        isPooing = false;
        m_Animator.SetBool("Pooing", false);
    }

    void Do_Eat()
    {
        Debug.Log("Going to eat");
        isEating = true;
        m_Animator.SetBool("Eating", true);
    }

    void Stop_Eat()
    {
        Debug.Log("stop eat");
        isEating = false;
        m_Animator.SetBool("Eating", false);
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        var body = hit.collider.attachedRigidbody;

        // Only non-kinematic rigidbodies are pushed, and not when the pet hits them moving mostly
        // downward, as when landing on top.
        if (body == null || body.isKinematic) return;
        if (hit.moveDirection.y < -0.3f) return;

        // The push uses the horizontal hit direction: moveDirection (0.6, -0.2, 0.8) sets velocity
        // (1.2, 0, 1.6).
        Vector3 pushDir = new Vector3(hit.moveDirection.x, 0.0f, hit.moveDirection.z);
        body.velocity = pushDir * 2.0f;
    }
}

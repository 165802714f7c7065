/*
 * Drives a networked pet from an on-screen joystick, and only on the copy whose PhotonView is
 * owned locally. Each frame Update calls MoveCharacter. While canMove is true the joystick steers
 * the CharacterController and sets the Moving, Walking and Dashing animator flags; while it is
 * false, scripted jump, fly and slide motion takes over. The Do* methods clear canMove and start
 * chains of coroutines named by string that give it back after fixed delays. preparingToJump,
 * freeForCommand and the dash cooldown keep slides, commands, attacks and dashes from overlapping
 * each other. Trails are switched by sending TrailOn/TrailOff to MultiplayerPet_Init.
 */
using System.Collections;
using UnityEngine;
using TouchControlsKit;

[RequireComponent(typeof(CharacterController))]
public class MultiplayerPet_Controller : Photon.MonoBehaviour
{
    /// <summary>
    /// Fetched in Start from the same GameObject, so the TrailOn/TrailOff messages go to that
    /// component.
    /// </summary>
    private MultiplayerPet_Init m_Pet;
    private CharacterController m_CharacterController;
    private Animator m_Animator;
    private PhotonView m_PhotonView;
    private Vector3 m_CurrentMovement;
    private float m_CurrentTurnSpeed;

    /// <summary>
    /// Switches MoveCharacter between joystick control (true) and scripted motion (false): jumps,
    /// flights, slides and the pose commands.
    /// </summary>
    private bool canMove;
    /// <summary>
    /// True only in the rising phase of a jump or fly; meanwhile MoveCharacter uses flyHeight as
    /// the upward speed.
    /// </summary>
    private bool jumping;
    /// <summary>
    /// While true the pet rises at 15 units/s whether canMove is set or not; Jumper_Trigger keeps
    /// it set for 0.3 s.
    /// </summary>
    public bool jumper;
    /// <summary>
    /// Set from StartJump(1) until StopFlying(1); meanwhile the pet moves along its flattened
    /// forward at 4 units/s.
    /// </summary>
    private bool flying;
    public bool sliding;
    /// <summary>
    /// Set for the whole jump or fly sequence, wind-up included, and not only while airborne, so
    /// slides, commands and attacks are refused until StopFlying(1) clears it.
    /// </summary>
    private bool preparingToJump;
    private Vector3 moveDir;
    public Vector3 slideCheckPoint;
    /// <summary>
    /// Stays true for 5 s per dash: 3 s of dashing, then a 2 s cooldown in RestartDashing.
    /// </summary>
    private bool dashing;
    public bool walking;
    /// <summary>
    /// Units per second under joystick control: 3.7 when running, 6 when dashing, 1 when walking.
    /// </summary>
    private float moveSpeed;
    /// <summary>
    /// Upward speed in units/s for the rising phase: 3.7 for a jump, 5 for a fly.
    /// </summary>
    private float flyHeight;
    /// <summary>
    /// False for 3 s after each accepted command and for the whole of a slide.
    /// </summary>
    private bool freeForCommand;

    #region MonoBehaviour

    #region "Start"
    void Start()
    {
        canMove = true;
        m_CharacterController = GetComponent<CharacterController>();
        m_Animator = GetComponent<Animator>();
        m_PhotonView = GetComponent<PhotonView>();
        m_Pet = GetComponent<MultiplayerPet_Init>();
        moveSpeed = 3.7f;
        flyHeight = 0.0f;
        freeForCommand = true;
    }
    #endregion

    #region "Update"
    void Update()
    {
        // Copies not owned here run no input or movement in this script.
        if (m_PhotonView.isMine)
        {
            MoveCharacter();
        }
    }
    #endregion

    #endregion

    #region "Movement"
    private void MoveCharacter()
    {
        if (canMove)
        {
            float h = TCKInput.GetAxis("Joystick0", EAxisType.Horizontal);
            float v = TCKInput.GetAxis("Joystick0", EAxisType.Vertical);

            // moveDir is a field, so after canMove goes false it still holds the last joystick
            // heading, and the jumping branch moves along it. For example, input (1,0,0) with
            // flyHeight 3.7 moves by (1,3.7,0)·deltaTime.
            moveDir = new Vector3(h, 0.0f, v);
            if (moveDir != Vector3.zero)
            {
                Quaternion rotation = Quaternion.LookRotation(moveDir * 1.0f);
                // A factor of deltaTime·16 at 60 fps turns the pet about 27% of the remaining
                // angle each frame, so it eases round instead of snapping.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * 16f);
                // Normalizing makes any stick deflection move at full moveSpeed, diagonals
                // included: at 3.7 units/s and 60 fps that is about 0.062 units per frame.
                m_CharacterController.Move(moveDir.normalized * Time.deltaTime * moveSpeed);
                

                // Moving and Walking are kept exclusive. The GetBool checks send TrailOn only when
                // a flag changes, not on every frame.
                if (!walking)
                {
                    if (m_Animator.GetBool("Walking"))
                    {
                        m_Animator.SetBool("Walking", false);
                    }
                    if (!m_Animator.GetBool("Moving"))
                    {
                        m_Animator.SetBool("Moving", true);
                        m_Pet.SendMessage("TrailOn");
                    }
                }
                else
                {
                    if (m_Animator.GetBool("Moving"))
                    {
                        m_Animator.SetBool("Moving", false);
                    }
                    if (!m_Animator.GetBool("Walking"))
                    {
                        m_Animator.SetBool("Walking", true);
                        m_Pet.SendMessage("TrailOn");
                    }
                }

                // A Dashing animation left on once the dash is over is cleared; during a dash
                // StopDashing ends it.
                if (!dashing)
                {
                    if (m_Animator.GetBool("Dashing"))
                    {
                        m_Animator.SetBool("Dashing", false);
                        m_Pet.SendMessage("TrailOn");
                    }
                }

            }
            else
            {
                // With the stick released, only the flag for the current gait is cleared and the
                // trail turned off.
                if (!walking)
                {
                    if (m_Animator.GetBool("Moving"))
                    {
                        m_Animator.SetBool("Moving", false);
                        m_Pet.SendMessage("TrailOff");
                    }
                }
                else
                {
                    if (m_Animator.GetBool("Walking"))
                    {
                        m_Animator.SetBool("Walking", false);
                        m_Pet.SendMessage("TrailOff");
                    }
                }

                if (!dashing)
                {
                    if (m_Animator.GetBool("Dashing"))
                    {
                        m_Animator.SetBool("Dashing", false);
                        m_Pet.SendMessage("TrailOff");
                    }
                }
            }
        }
        else
        {

            // Clearing gait flags, and the trail with them, while locked keeps a walk or run
            // animation from playing during a jump, fly, slide or command.
            if (m_Animator.GetBool("Walking"))
            {
                m_Animator.SetBool("Walking", false);
                m_Pet.SendMessage("TrailOff");
            }
            if (m_Animator.GetBool("Moving"))
            {
                m_Animator.SetBool("Moving", false);
                m_Pet.SendMessage("TrailOff");
            }

            if (jumping)
            {
                moveDir.y = flyHeight;
                m_CharacterController.Move(moveDir * Time.deltaTime);
            }

            if (flying)
            {
                // The forward vector is flattened so that any pitch left by a slide's LookAt does
                // not tilt the flight.
                Vector3 flyForward = new Vector3(transform.forward.x, 0.0f, transform.forward.z);
                m_CharacterController.Move(flyForward * Time.deltaTime * 4f);
            }

            if (sliding)
            {
                // MoveTowards goes at 10 units/s and stops exactly on the checkpoint without
                // overshooting.
                transform.position = Vector3.MoveTowards(transform.position, slideCheckPoint, 1f * 10f * Time.deltaTime);
                transform.LookAt(slideCheckPoint);
            }
        }

        // This lies outside the canMove branches, so a trigger lifts the pet during joystick
        // control too.
        if (jumper)
        {
            transform.Translate(Vector3.up * Time.deltaTime * 15f);
        }

        // CharacterController.SimpleMove ignores the y part of its argument and applies gravity
        // itself. This call has no horizontal part, so it adds only that gravity, once per frame.
        m_CharacterController.SimpleMove(Vector3.down * Time.deltaTime * 9.81f);
    }
    #endregion

    private void Jumper_Trigger()
    {
        jumper = true;
        // A second trigger within 0.3 s stops the first timer, so the lift lasts 0.3 s from the last.
        StopCoroutine("StopJumpTrigger");
        // Coroutines started by string can be stopped by the same string, which the line above
        // needs.
        StartCoroutine("StopJumpTrigger", 0.3f);
    }

    IEnumerator StopJumpTrigger(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        jumper = false;
    }

    #region "Slide"
    /// <summary>
    /// Replaces the slide target with the given Transform's position, which MoveCharacter heads for
    /// while sliding.
    /// </summary>
    private void SlideCheckPoint(Transform checkPoint)
    {
        slideCheckPoint = checkPoint.transform.position;
    }

    /// <summary>
    /// The pet is moved to a fixed start and faced toward a fixed checkpoint. It holds the Pooing
    /// pose for 1 s before DoSlideThread sets sliding and the motion begins.
    /// </summary>
    private void DoSlide()
    {
        // Refused while a jump or fly runs: its timers would hand control back mid-slide.
        if (preparingToJump)
            return;

        StartCoroutine("DoSlideThread", 1.0f);
        m_Animator.SetBool("Moving", false);
        m_Animator.SetBool("Jumping", false);
        m_Animator.SetBool("Pooing", true);
        m_Animator.SetBool("Sleeping", false);
        m_Animator.SetBool("LyingDown", false);
        canMove = false;
        flying = false;
        jumping = false;
        freeForCommand = false;

        transform.position = new Vector3(-16.7f, 9.55f, 87.0f);
        slideCheckPoint = new Vector3(-15.5f, 7.5f, 87.0f);
        transform.LookAt(slideCheckPoint);
    }

    IEnumerator DoSlideThread(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        sliding = true;
    }

    /// <summary>
    /// Unlike DoSlide, the pet is not moved first; it slides from where it stands to the fixed
    /// checkpoint after 1 s.
    /// </summary>
    private void DoSlide2()
    {
        if (preparingToJump)
            return;

        StartCoroutine("DoSlide2Thread", 1.0f);
        m_Animator.SetBool("Moving", false);
        m_Animator.SetBool("Jumping", false);
        m_Animator.SetBool("Pooing", true);
        m_Animator.SetBool("Sleeping", false);
        m_Animator.SetBool("LyingDown", false);
        canMove = false;
        flying = false;
        jumping = false;
        freeForCommand = false;

        slideCheckPoint = new Vector3(-31.5f, 15.75f, 103.5f);
        transform.LookAt(slideCheckPoint);
    }

    IEnumerator DoSlide2Thread(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        sliding = true;
    }

    /// <summary>
    /// Gives back joystick control and command readiness at once, clears every pose flag and turns
    /// the pet to a fixed 90° yaw.
    /// </summary>
    private void StopSlide()
    {
        m_Animator.SetBool("Moving", false);
        m_Animator.SetBool("Jumping", false);
        m_Animator.SetBool("Pooing", false);
        m_Animator.SetBool("Sleeping", false);
        m_Animator.SetBool("LyingDown", false);
        canMove = true;
        flying = false;
        jumping = false;
        sliding = false;
        freeForCommand = true;

        transform.rotation = Quaternion.Euler(0.0f, 90.0f, 0.0f);
    }
    #endregion

    #region "Jump"
    /// <summary>
    /// Timeline: at 0 s control is locked and Jumping plays; at 0.9 s StartJump rises at 3.7
    /// units/s; at 1.2 s MidJump ends the rise; at 1.4 s StopFlying gives control back; at 1.6 s
    /// StopJump clears the animation.
    /// </summary>
    private void DoJump()
    {
        if (canMove && !jumping && !flying && !sliding)
        {
            canMove = false;
            flying = false;
            jumping = false;
            m_Animator.SetBool("Moving", false);
            m_Animator.SetBool("Jumping", true);
            // A new jump can start between 1.4 s and 1.6 s, while the last StopJump is still
            // pending. Stopping the old chain keeps it from clearing the new Jumping flag.
            StopCoroutine("StopJump");
            StopCoroutine("StartJump");
            StopCoroutine("MidJump");
            StopCoroutine("StopFlying");
            StartCoroutine("StartJump", 0.9f);
            StartCoroutine("StopFlying", 1.4f);

            preparingToJump = true;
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
        canMove = true;
        flying = false;
        preparingToJump = false;
    }
    #endregion

    #region "Dash"
    /// <summary>
    /// A dash is allowed only from running, not walking. Here moveSpeed goes to 6 for 3 s, then the
    /// 2 s cooldown follows.
    /// </summary>
    private void DoDash()
    {
        if (canMove && !walking && !dashing && !jumping && !flying)
        {
            dashing = true;
            m_Animator.SetBool("Dashing", true);
            moveSpeed = 6.0f;
            StartCoroutine("StopDashing", 3.0f);
        }
    }
    #endregion

    #region "Walk"
    /// <summary>
    /// Toggles between walking at 1 unit/s and running at 3.7. It is ignored while dashing, so a
    /// dash's speed is not overwritten.
    /// </summary>
    private void DoWalk()
    {
        if (canMove && !walking && !dashing && !jumping && !flying)
        {
            walking = true;
            moveSpeed = 1.0f;
        }
        else if (canMove && walking && !dashing && !jumping && !flying)
        {
            walking = false;
            moveSpeed = 3.7f;
        }
    }
    #endregion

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

    #region "Fly"
    /// <summary>
    /// Timeline: at 0.9 s the pet rises at 5 units/s for 1.0 s; at 1.95 s StopFlying1 gives control
    /// back; at 2.1 s the animation clears. The forward flight lasts 1.05 s, about 4.2 units at 4
    /// units/s.
    /// </summary>
    private void DoFly()
    {
        if (canMove && !jumping && !flying && !sliding)
        {
            canMove = false;
            flying = false;
            jumping = false;
            m_Animator.SetBool("Moving", false);
            m_Animator.SetBool("Jumping", true);
            StopCoroutine("StopJump1");
            StopCoroutine("StartJump1");
            StopCoroutine("MidJump1");
            StopCoroutine("StopFlying1");
            StartCoroutine("StartJump1", 0.9f);
            StartCoroutine("StopFlying1", 1.95f);

            preparingToJump = true;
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
        canMove = true;
        flying = false;
        preparingToJump = false;
    }
    #endregion

    #region "Pushables"
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        // Called when a CharacterController move hits a collider. Only non-kinematic rigidbodies
        // are pushed, with a flattened direction scaled by 2.
        Rigidbody body = hit.collider.attachedRigidbody;

        // no rigidbody
        if (body == null || body.isKinematic)
            return;

        // We dont want to push objects below us
        if (hit.moveDirection.y < -0.3f)
            return;

        // Calculate push direction from move direction,
        // we only push objects to the sides never up and down
        Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);

        // Apply the push
        body.velocity = pushDir * 2.0f;
    }
    #endregion

    #region "Commands"
    /// <summary>
    /// Commands 0, 1 and 3 set the Sleeping, Pooing and LyingDown poses and lock movement until
    /// command 2 or StopSlide. Command 2 clears them and gives control back.
    /// </summary>
    private void DoCommand(int cmd)
    {
        if (!sliding && freeForCommand)
        {
            freeForCommand = false;
            // The 3 s cooldown starts even when the inner check then refuses the command during a
            // jump, and for values other than 0–3 as well.
            StartCoroutine("FFC", 3.0f);
            if (cmd == 0)
            {
                if (!preparingToJump && !jumping && !flying)
                {
                    m_Animator.SetBool("Moving", false);
                    m_Animator.SetBool("Jumping", false);
                    m_Animator.SetBool("Pooing", false);
                    m_Animator.SetBool("Sleeping", true);
                    m_Animator.SetBool("LyingDown", false);
                    canMove = false;
                }
            }
            else if(cmd == 1)
            {
                if (!preparingToJump && !jumping && !flying)
                {
                    m_Animator.SetBool("Moving", false);
                    m_Animator.SetBool("Jumping", false);
                    m_Animator.SetBool("Pooing", true);
                    m_Animator.SetBool("Sleeping", false);
                    m_Animator.SetBool("LyingDown", false);
                    canMove = false;
                }
            }
            else if (cmd == 2)
            {
                if (!preparingToJump && !jumping && !flying)
                {
                    m_Animator.SetBool("Moving", false);
                    m_Animator.SetBool("Jumping", false);
                    m_Animator.SetBool("Pooing", false);
                    m_Animator.SetBool("Sleeping", false);
                    m_Animator.SetBool("LyingDown", false);
                    canMove = true;
                }
            }
            else if (cmd == 3)
            {
                if (!preparingToJump && !jumping && !flying)
                {
                    m_Animator.SetBool("Moving", false);
                    m_Animator.SetBool("Jumping", false);
                    m_Animator.SetBool("Pooing", false);
                    m_Animator.SetBool("Sleeping", false);
                    m_Animator.SetBool("LyingDown", true);
                    canMove = false;
                }
            }
        }
    }
    #endregion

    private void Start_Attack()
    {
        // The GetBool guard sets Attack only when it is off; the attack is refused during a jump
        // or fly, or while movement is locked.
        if (!preparingToJump && !jumping && !flying && canMove && !m_Animator.GetBool("Attack"))
        {
            m_Animator.SetBool("Attack", true);
        }
    }

    private void Stop_Attack()
    {
        if (m_Animator.GetBool("Attack")) {
            m_Animator.SetBool("Attack", false);
        }
    }

    IEnumerator FFC(float waitTime)
    {
        // Ends the command cooldown that DoCommand started.
        yield return new WaitForSeconds(waitTime);
        freeForCommand = true;
        StopCoroutine("FFC");
    }
}

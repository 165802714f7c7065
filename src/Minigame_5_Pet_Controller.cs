/*
 * Steers the pet from an on-screen joystick and keeps its animator flags and trail in step with
 * its movement. It also runs a timed dash with a cooldown. Each Update reads both axes, turns the
 * pet and moves the CharacterController toward the stick, and sets Walking or Moving according to
 * the walking field. It also applies gravity every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Minigame_5_Pet_Controller : MonoBehaviour
{
    Transform petTransform;
    Animator m_Animator;
    CharacterController m_Controller;

    Vector3 moveDir = Vector3.zero;

    PetInit m_Pet;
    
	private bool dashing;
	public bool walking;

	public float moveSpeed;

    void Start()
    {
        petTransform = GetComponent<Transform>();

        m_Controller = GetComponent<CharacterController>();
        m_Animator = GetComponent<Animator>();
        m_Pet = GetComponent<PetInit>();

        // This overrides any inspector value, and 3.7 is also the speed StopDashing restores.
        moveSpeed = 3.7f;

    }

    void Update()
    {

		var h = TouchControlsKit.TCKInput.GetAxis("Joystick0", TouchControlsKit.EAxisType.Horizontal);
        var v = TouchControlsKit.TCKInput.GetAxis("Joystick0", TouchControlsKit.EAxisType.Vertical);

        moveDir = new Vector3(h, 0.0f, v);

        if (moveDir != Vector3.zero) {

            Quaternion rotation = Quaternion.LookRotation(moveDir * 1);

            // A Slerp factor of deltaTime*16 covers roughly a quarter of the remaining angle per
            // frame at 60 fps.
            petTransform.rotation = Quaternion.Slerp(petTransform.rotation, rotation, Time.deltaTime * 16);

            // Normalizing gives full speed for any stick tilt, and diagonals are no faster than
            // straight moves.
            m_Controller.Move(moveDir.normalized * Time.deltaTime * moveSpeed);

                if (!walking) {

                    if (m_Animator.GetBool("Walking")) {

                        m_Animator.SetBool("Walking", false);

                    }

                    if (!m_Animator.GetBool("Moving")) {

                        m_Animator.SetBool("Moving", true);

                        m_Pet.SetTrailOn();

                    }

                }
                else {

                    if (m_Animator.GetBool("Moving")) {

                        m_Animator.SetBool("Moving", false);

                    }

                    if (!m_Animator.GetBool("Walking")) {

                        m_Animator.SetBool("Walking", true);

                        m_Pet.SetTrailOn();

                    }

                }

            // Once the cooldown has cleared dashing, any Dashing flag still set is switched off
            // together with the trail.
            if (!dashing && m_Animator.GetBool("Dashing")) {

                m_Animator.SetBool("Dashing", false);

                m_Pet.SetTrailOff();

            }

        }
        else {
				
						if(!walking){
							if(m_Animator.GetBool("Moving")){
								m_Animator.SetBool("Moving", false);
	                    		m_Pet.SetTrailOff();
							}
						}else{
							if(m_Animator.GetBool("Walking")){
								m_Animator.SetBool("Walking", false);
	        					m_Pet.SetTrailOff();
							}
						}
						if(!dashing && m_Animator.GetBool("Dashing")){
							m_Animator.SetBool("Dashing", false);
                			m_Pet.SetTrailOff();
						}

        }

        // SimpleMove applies gravity itself and ignores the y of the speed passed, so this keeps
        // the pet grounded even with the stick idle.
        m_Controller.SimpleMove(Vector3.down * 9.81f * Time.deltaTime);

    }
	
	private void Dash() {

			if (!dashing) {		
				
			// Set before the coroutines start, so further Dash calls during the dash and its
			// cooldown do nothing.
			dashing = true;
			m_Animator.SetBool("Dashing", true);
			moveSpeed = 6f;
			// The timeline is speed 6 for 3 seconds, then 3.7 again. A new dash is allowed 2
			// seconds later, 5 seconds after this one began.
			StartCoroutine("StopDashing", 3f);                    

 			} 

	}

	private IEnumerator StopDashing (float waitTime) {
		
		yield return new WaitForSeconds(waitTime);

		moveSpeed = 3.7f;
		m_Animator.SetBool("Dashing", false);
		StartCoroutine("RestartDashing", 2f);
		
	}

	private IEnumerator RestartDashing (float waitTime) {
		
		yield return new WaitForSeconds(waitTime);
				
		dashing = false;
		
	}

    /// <summary>
    /// Sent by the manager at game over: the pet stands still and the joystick no longer steers it.
    /// </summary>
    void StopWalking() {

        // Disabling the component also halts the gravity SimpleMove call in Update.
        m_Animator.SetBool("Moving", false);
        m_Pet.SetTrailOff();
        enabled = false;

    }

    void OnControllerColliderHit(ControllerColliderHit hit) {

        Rigidbody body = hit.collider.attachedRigidbody;

        if (body == null || body.isKinematic) {

            return;

        }

        // Skips bodies hit while moving steeply downward, such as ones the pet lands on, so only
        // sideways contact pushes.
        if (hit.moveDirection.y < -0.3F) {
        
            return;

        }

        Vector3 pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
        body.velocity = pushDir * 2f;

    }

}

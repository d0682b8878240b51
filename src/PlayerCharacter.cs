/*
 * Reads input each Update and drives a third-person character through MovementControl, or through
 * Drag while draging is set. A TookDamage event from HealthController starts a one-second
 * knockback that overrides all other input. Update also resizes the CharacterController for
 * crawling and calls Interact on the first IInteractable found in a sphere. It then sends the
 * animator parameters. A half-second coroutine regenerates stamina while the run button is not
 * held.
 */
using UnityEngine;
using System.Collections;


[RequireComponent(typeof(HealthController))]
public class PlayerCharacter : MonoBehaviour 
{
	#region Variaveis
	[SerializeField] private CharacterController characterController;
	[SerializeField] private HealthController healthController;
	[SerializeField] private Animator animator;

	/// <summary>
	/// Cached so each regeneration loop reuses one wait object instead of allocating a new one.
	/// </summary>
	readonly private WaitForSeconds regenDelay = new WaitForSeconds(0.5f);

	[Header("Speeds")]
	[SerializeField] private float jumpForce;
	[SerializeField] private float moveSpeed;
	[SerializeField] private float runSpeed;
	[SerializeField] private float crawlingSpeed;
	[SerializeField] private float rotationSpeed;
	readonly private WaitForSeconds jumpProtection = new WaitForSeconds(0.2f);

	[Header("Crawl and Stand")]
	[SerializeField] private float crawlingPosition;
	[SerializeField] private float standPosition;
	[SerializeField] private float crawlingHeight;
	[SerializeField] private float standingHeight;

	[Header("Stamina")]
	[SerializeField] private float maxStamina;
	[SerializeField] private float currentStamina;
	[SerializeField] private float staminaRegen;

	private float lastYSpeed;
	
	private bool running;
	private bool jumping;

	private Camera mainCamera;

	[Header("Interact")]
	[SerializeField] private float interactRadius;
	[SerializeField] private Vector3 interactPosition;
	public bool carrying;
    public bool draging;
    public bool busy;
    public IInteractable interacting;

    /// <summary>
    /// For example, 30 of 100 stamina gives 0.3. A maxStamina of zero gives NaN or infinity.
    /// </summary>
    public float StaminaPerCent
	{
		get
		{
			return currentStamina / maxStamina;
		}
	}
	#endregion

	private bool crawl;
	private bool jump;

	#region Inicialização
	private void Start()
	{
		// Fetched in Start, replacing any reference assigned in the Inspector.
		healthController = GetComponent<HealthController>();
		characterController = GetComponent<CharacterController>();
		currentStamina = maxStamina;
		mainCamera = Camera.main;
        StartCoroutine(RegenStamina());


		moveControl = GetComponent<MovementControl>();
		// KnockBack runs on every TookDamage event, and Death runs on the Death event.
		healthController.TookDamage += KnockBack;
		healthController.Death += Death;
		
		Cursor.lockState = CursorLockMode.Locked;
	}
	#endregion
	
	[SerializeField] private Transform cameraHelper;
	private MovementControl moveControl;
	private bool tomandoDano = false;
	private Vector3 lastDamageDir;
	private Coroutine knockBackTimer;
	private void KnockBack(Vector3 incPos)
	{
		// Points from the hit position to the player. For example, a player at (0,0,0) hit from
		// (2,0,0) gives (-2,0,0).
		lastDamageDir = transform.position - incPos;
		tomandoDano = true;
		// Each hit restarts the timer, so every knockback lasts its full second.
		if (knockBackTimer != null)
			StopCoroutine(knockBackTimer);
		knockBackTimer = StartCoroutine(TomeiDano());
	}

	private IEnumerator TomeiDano()
	{
		yield return new WaitForSeconds(1f);
		tomandoDano = false;
	}

	private void Death()
	{
		
	}
	

	#region Atualização
	public bool youWin;	// Quando true, ativa a animação de vitória
	private void Update()
	{
		float horizontal = Input.GetAxis("Horizontal");
		float vertical = Input.GetAxis("Vertical");

		// A dead player still runs the rest of Update, just with zero movement input.
		if (!healthController.Alive)
		{
			horizontal = 0f;
			vertical = 0f;
		}

		jump = Input.GetButtonDown("Jump");

		running = Input.GetButton("Fire3");
		crawl = Input.GetButton("Crouch");

		bool interactButtonDown = Input.GetButtonDown("Interact");
		bool interactButtonUp = Input.GetButtonUp("Interact");

		Vector3 moveInput = InputDirection(horizontal, vertical);


		// During knockback, the push direction goes to MovementControl and Update returns early.
		// This skips collider resizing, interaction, jumping, normal movement and animator
		// updates.
		if(tomandoDano)
		{
				moveControl.KnockBack(lastDamageDir.normalized, false, lastDamageDir);
				return;
		}

		// Holding run cancels crawling for collider sizing, so pressing crouch and run together
		// keeps standing height.
		UpdateCharacterControllerPosition(crawl && !running);

		if (interactButtonDown && characterController.isGrounded)
		{
			// interactPosition is added in world space, so the sphere does not rotate with the
			// player.
			Collider[] colliders = Physics.OverlapSphere(transform.position + interactPosition, interactRadius);

			bool interacted = false;
			foreach(var col in colliders)
			{
				// Only the first collider carrying an IInteractable receives Interact, so the
				// order OverlapSphere returns decides which one.
				if(!interacted)
				{
					IInteractable interactObject = col.GetComponent<IInteractable>();

					if(interactObject != null)
					{
						interactObject.Interact(this);
						interacted = true;
					}	
				}
			}
		}

		// This class only ever clears interacting. Whatever object set it receives EndInteraction
		// when the button is released.
		if (interactButtonUp && interacting != null)
		{
			interacting.EndInteraction(this);
			interacting = null;
		}

		// Jump sets lastYSpeed and starts a 0.2-second window in which ApplyGravity does nothing.
		if (jump && characterController.isGrounded && !draging)
		{
			Jump();
		}

		if (!draging)
		{
			// crawl is passed by ref, so MovementControl can change it before SendAnimatorParam
			// reports it.
			moveControl.TPSMovement(moveInput, ref crawl, running, jump, 1f);
		}
		else
		{
			// Dragging uses the raw axes in world space, not the camera-relative direction.
			Drag(horizontal,vertical);
		}

		SendAnimatorParam();
	}

	void UpdateCharacterControllerPosition(bool isCrawling)
	{
		if (isCrawling)
		{
			characterController.center = new Vector3(0f, crawlingPosition, 0f);
			characterController.height = crawlingHeight;
		}
		else
		{
			characterController.center = new Vector3(0f, standPosition, 0f);
			characterController.height = standingHeight;
		}
	}

	private IEnumerator RegenStamina()
	{
		while (true)
		{
			yield return regenDelay;

			// Regeneration pauses whenever the run button is held, even if the player is standing
			// still.
			if (!running)
			{
				IncreaseStamina(staminaRegen);
			}
		}
	}
	public void IncreaseStamina(float value)
	{
		currentStamina += value;

		// For example, max 10, current 9.8 and regen 0.5 gives 10, not 10.3.
		if (currentStamina > maxStamina)
		{
			currentStamina = maxStamina;
		}
	}
	#endregion

	#region Movimentação
	private void Move(Vector3 inputs, bool crawl)
	{
		Vector3 direction = inputs;
		bool consumingStamina = false;
		// Drains one stamina per second of running. The last frame can dip slightly below zero,
		// for example 0.01 - 0.016 = -0.006.
		if (running && currentStamina > 0)
		{
			currentStamina -= Time.deltaTime;
			consumingStamina = true;
		}

		float speed = moveSpeed;

		if (consumingStamina && characterController.isGrounded)
		{
			speed = runSpeed;
		}

		direction *= speed;

		// LookRotation needs a non-zero vector, so rotation is skipped when there is no input.
		if (direction != Vector3.zero)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed * Time.deltaTime);
		}

		direction *= crawl && characterController.isGrounded ? crawlingSpeed : speed;

		ApplyGravity();

		// Vertical speed comes from lastYSpeed rather than from input, so jump and gravity carry
		// over between frames.
		direction.y = lastYSpeed;
		characterController.Move(direction * Time.deltaTime);
	}
	
	private void Drag(float horizontal, float vertical)
	{
		// NormalizeInputs caps diagonals, for example (1,0,1) becomes about (0.71,0,0.71).
		Vector3 direction = new Vector3(horizontal, 0f, vertical);

		// Scaled by deltaTime, so drag speed does not depend on frame rate.
		characterController.Move(NormalizeInputs(direction) * crawlingSpeed * Time.deltaTime);
	}

	private void Jump()
	{
		lastYSpeed = jumpForce;
		StartCoroutine(JumpProtect());
	}

	private IEnumerator JumpProtect()
	{
		jumping = true;

		// For 0.2 seconds, ApplyGravity skips both the fall and the grounded reset, so a
		// controller that is still grounded does not zero the jump speed at once.
		yield return jumpProtection;

		jumping = false;
	}

	private void ApplyGravity()
	{
		if (!jumping)
		{
			// Integrates 9.8 units per second squared. At 60 fps, lastYSpeed drops by about 0.163
			// each frame.
			lastYSpeed -= 9.8f * Time.deltaTime;

			if (characterController.isGrounded && !jumping)
			{
				lastYSpeed = 0f;
			}
		}
	}

	private void SendAnimatorParam()
	{
		animator.SetFloat("DirectionX", characterController.velocity.x);
		animator.SetFloat("DirectionY", characterController.velocity.y);
		animator.SetFloat("DirectionZ", characterController.velocity.z);
		// Grounded for the animator comes from MovementControl, not from
		// characterController.isGrounded.
		animator.SetBool("isGrounded", !moveControl.IsFalling());
		animator.SetBool("Crouch", crawl);
		animator.SetBool("Jump", jump);
		animator.SetBool("Pushing", draging);
		animator.SetBool("Alive", healthController.Alive);
		animator.SetBool("Attack", draging);
		// Divided by walk speed, including the vertical component. Walking at moveSpeed gives
		// about 1, and running gives about runSpeed / moveSpeed.
		animator.SetFloat("speed", characterController.velocity.magnitude / moveSpeed);
		animator.SetBool("Win", youWin);
	}

	private Vector3 InputDirection(float horizontal, float vertical)
	{
		// Camera-relative direction from cameraHelper, flattened to the ground plane after the
		// axes are combined.
		Vector3 direction = cameraHelper.right * horizontal + cameraHelper.forward * vertical;
		direction.y = 0;
		return NormalizeInputs(direction);
	}

	private Vector3 NormalizeInputs(Vector3 input)
	{
		// Only vectors longer than 1 are shortened, so partial stick input keeps its smaller
		// magnitude.
		if (input.sqrMagnitude > 1f)
		{
			return input.normalized;
		}
		else
		{
			return input;
		}
	}
public Transform overhead;
	#endregion
}

/*
 * Drives a Rigidbody character. Update reads the jump button and probes for floor, and FixedUpdate
 * turns axis input into a position step, an optional jump impulse and animator flags. Assigning
 * runSpeedFactor starts a timed boost that later restores originalRunSpeed. Other scripts freeze
 * movement through setStop and send the player back to spawnPoint through Die.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


[RequireComponent(typeof(Rigidbody))]
public class PlayerController : MonoBehaviour
{
    public Transform spawnPoint;
    //variables
    public float walkSpeed = 0.5f;
    public float jumpForce = 10f;
    public int walkSpeedAnimation = 1;
    public int runSpeedFactorAnimation = 2;
    public float boostDuration = 2f;
    bool isStop = false;
    bool isDead = false;
    bool jumpPressed = false;
    float runSpeed;
    Coroutine runRoutine;
    /// <summary>
    /// Each assignment restarts the timer, so the boost runs a full boostDuration from the latest
    /// assignment. Reading it returns the stored factor even when no boost is active.
    /// </summary>
    public float runSpeedFactor {
        get { return runSpeed; }
        set
        {
            runSpeed = value;
            if (runRoutine != null)
            {
                StopCoroutine(runRoutine);
            }
            runRoutine = StartCoroutine(Run());
        }
    }
    public float originalRunSpeed = 1f;
    float camRayLength = 100f;
    Vector3 movement;
    private Animator anim;
    Rigidbody playerRigidbody;
    int floorMask;
    bool grounded = true;
    bool runState = false;
    SpriteRenderer spriteRender;

    //metodos
    void Awake()
    {
        runSpeed = originalRunSpeed;
        floorMask = LayerMask.GetMask("Floor");
        playerRigidbody = GetComponent<Rigidbody>();
        anim = GetComponentInChildren<Animator>();
        spriteRender = GetComponentInChildren<SpriteRenderer>();
    }

    void Update() {

        // The press is caught in Update because GetButtonDown can be missed by FixedUpdate. The
        // flag is consumed on the next physics step.
        if (Input.GetButtonDown("Jump")) {
            jumpPressed = true;
        }

        RaycastHit hitInfo;
        if(Physics.Raycast(transform.position, -Vector3.up, out hitInfo, Mathf.Infinity, floorMask)) 
        {
            // Grounded only when floor lies under 0.55 units below the position; a hit at distance
            // 0 counts as not grounded.
            if(hitInfo.distance > 0 && hitInfo.distance < 0.55f) {
                grounded = true;
            } else {
                grounded = false;
            }

            Debug.DrawLine(transform.position, hitInfo.transform.position, Color.green);

        }  else {
            grounded = false;
        }

    }

    void steps () {
        AkSoundEngine.PostEvent("Play_Steps", gameObject);
    }

    void FixedUpdate()
    {

        float horizontal = Input.GetAxisRaw("Horizontal");
        float vertical = Input.GetAxisRaw("Vertical");
        // The flag is cleared every step whether it was used or not, so a press in the air is
        // dropped and not held until landing.
        bool jumpState = jumpPressed && grounded;
        jumpPressed = false;

        Move(horizontal, vertical, jumpState);
        Jump(jumpState);


    }

    IEnumerator Run()
    {
        runState = true;
        yield return new WaitForSeconds(boostDuration);
        runState = false;
        runSpeed = originalRunSpeed;
    }


    void Move(float horizontal, float vertical, bool jumpState)
    {

        float runSpeedFactor = 1;
        if (runState)
        {
            runSpeedFactor = this.runSpeedFactor;   
        }
        //se prepara el movimiento
        if(isStop)
        {
            vertical = 0;
            horizontal = 0;
            playerRigidbody.velocity = Vector3.zero;
        }else {
              movement.Set(horizontal, 0f, vertical);
              // Input is turned by the body's yaw so the axes follow its facing. Normalizing keeps
              // diagonals at straight speed: input (1,0,1) becomes length 1, and with walkSpeed
              // 0.5, factor 1 and deltaTime 0.02 the step is 0.01.
              movement = Quaternion.AngleAxis(transform.localEulerAngles.y, Vector3.up) * movement;
              movement = movement.normalized * walkSpeed * runSpeedFactor * Time.deltaTime;
              playerRigidbody.MovePosition(transform.position + movement);
        }



        Animating(horizontal, vertical, jumpState);

    }

    void Jump(bool jumpState)
    {
        if (jumpState && grounded)
        {
            // Zeroing velocity makes every jump start from rest. Adding the last movement step
            // gives a small push in the walking direction.
            playerRigidbody.velocity = Vector3.zero;
            playerRigidbody.AddForce(Vector3.up * jumpForce + movement);
        }
    }

    void Turning()
    {
        Ray camRay = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit floorHit;

        if (Physics.Raycast(camRay, out floorHit, camRayLength, floorMask)) 
        {

            Vector3 playerToMouse = floorHit.point - transform.position;

            playerToMouse.y = 0;

            Quaternion newRotation = Quaternion.LookRotation(playerToMouse);
            //declaramos una nueva rotacion
            playerRigidbody.MoveRotation(newRotation);

            Debug.DrawLine(Camera.main.transform.position, floorHit.transform.position, Color.green);

        }

    }

    void Animating(float horizontal, float vertical, bool jumpState)
    {

        // A diagonal input sets isMoving but none of the four direction flags.
        bool isMoving = (horizontal != 0) || (vertical != 0);

        bool isRight = horizontal > 0 && vertical == 0;
        bool isLeft = horizontal < 0 && vertical == 0;
        bool isForward = horizontal == 0 && vertical > 0;
        bool isBack = horizontal == 0 && vertical < 0;

        if(runState) {
            anim.speed = walkSpeedAnimation * runSpeedFactorAnimation;
        } else {
            anim.speed = walkSpeedAnimation;
        }

        // With no purely sideways input flipX is left as it is, so the sprite keeps its last
        // facing.
        if(isLeft) {
            spriteRender.flipX = false;
        }

        if(isRight) {
            spriteRender.flipX = true;
        }

        anim.SetBool("Teleport", isStop);
        anim.SetBool("Walk", isMoving);
        anim.SetBool("Side", isLeft || isRight);
        anim.SetBool("Down", isForward);
        anim.SetBool("Up", isBack);
    }

    public IEnumerator Die()
    {
        // Repeated calls during the one-second death do nothing, because CircuitCube starts this
        // on every trigger stay.
        if (isDead) yield break;
        isDead = true;
        playerRigidbody.constraints = RigidbodyConstraints.FreezeAll;
        anim.SetBool("Died", true);
        yield return new WaitForSeconds(1f);
        transform.position = spawnPoint.position;
        playerRigidbody.constraints = RigidbodyConstraints.FreezeRotation;
        anim.SetBool("Died", false);
        isDead = false;
    }

    public void setStop(bool isStop) {
        this.isStop = isStop;
    }
}

/*
 * Controls a dog that faces the player's "Char" while isRotate is set and chases while isMove is
 * set. When chasing, it holds its own lane x and eases toward a point 2 units ahead in z, and
 * homes straight on the player once within 3 units. Touching "Player" stops the chase and calls
 * PlayerController.DogBite. Touching anything with "Enemy" in its name toggles its lane x to 1 or
 * -1. When the player leaves its trigger without bumping, StartChasing waits 2 seconds, restores
 * the start rotation, narrows the collider and starts the chase.
 */
using UnityEngine;
using System.Collections;

public class DogObstacle : MonoBehaviour
{
    public static DogObstacle instance;
    public bool isRotate = false;
    public bool isMove = false;
    private Transform target;
    private Vector3 nextPosition;
    private Quaternion startRotation;
    public float speed = 2f;
    private float dogPositionX;
    private BoxCollider dogCollider;
    private Animator anim;

    void Awake()
    {
        instance = this;
        anim = GetComponent<Animator>();
        startRotation = this.transform.rotation;
        dogCollider = this.GetComponent<BoxCollider>();
    }

    // Use this for initialization
    void Start()
    {
        // Start runs after Awake, so dogCollider is already set when ResetDog uses it;
        // PlayerController.instance must exist by then.
        ResetDog();
    }

    // Update is called once per frame
    void Update()
    {
        if (isRotate == true)
        {
            // The rotation snaps to face the target each frame, with no smoothing.
            Vector3 targetDir = target.position - transform.position;
            Quaternion targetRotation = Quaternion.LookRotation(targetDir);
            transform.rotation = targetRotation;
        }
        else if (isMove)
        {
            // Lerp with deltaTime*speed (speed 2) closes a fraction of the gap per frame. At 1/30
            // s that is about 6.7 percent, so roughly 0.13 units toward the point 2 units ahead.
            if(Vector3.Distance(transform.position, target.transform.position) < 3f)
            {
                nextPosition = target.transform.position;
            }
            else
            {
                nextPosition = transform.position;
                nextPosition.z = nextPosition.z + 2f;
                nextPosition.x = dogPositionX;
            }
            transform.position = Vector3.Lerp(this.transform.position, nextPosition, Time.deltaTime * speed);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Player")
        {
            isMove = false;
            PlayerController.instance.DogBite();
            anim.SetBool("boolChasing", false);
        }
        else if(other.name.Contains("Enemy"))
        {
            // The comparison is exact. Any lane other than exactly 1, including the x copied in
            // StartChasing, becomes 1.
            if(dogPositionX == 1)
            {
                dogPositionX = -1;
            }
            else
            {
                dogPositionX = 1;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Player" && !PlayerController.instance.isBump)
        {
            // The coroutine is started by its string name, so the method name must stay
            // StartChasing.
            StartCoroutine("StartChasing");
        }
    }

    public void ResetDog()
    {
        target = PlayerController.instance.transform.Find("Char").transform;
        // Uses a wide 4.5-unit box while waiting; StartChasing swaps it for a 1x1x1 box offset 0.5
        // in z.
        dogCollider.size = new Vector3(4.5f,1f, 1f);
        dogCollider.center = new Vector3(0f, 0f, 0f);
    }

    public IEnumerator StartChasing()
    {
        yield return new WaitForSeconds(2f);
		dogPositionX = this.transform.position.x;
        transform.rotation = startRotation;
		dogCollider.size = new Vector3(1f,1f, 1f);
	    dogCollider.center = new Vector3(0f, 0f, 0.5f);
		isMove = true;
		isRotate = false;
		anim.SetBool("boolChasing", true);
    }
}

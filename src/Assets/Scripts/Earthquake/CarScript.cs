/*
 * On start, moves the car to a random height taken from yPositions. It then plays its first
 * child's animation once, when the car is less than 10 to 14 units ahead of the player in x, with
 * the distance redrawn every frame.
 */
using UnityEngine;

public class CarScript : MonoBehaviour {

    private bool disableCheck;
    public float[] yPositions = new float[]{2, 3, 4};

    void Start() {
        transform.position = new Vector3(transform.position.x, yPositions[Random.Range(0, yPositions.Length)], transform.position.z);
    }

    void Update() {
        if(!disableCheck)
            if (transform.position.x - PlatformerCharacter2D.activeObject.transform.position.x < Random.Range(10, 15)) {
                disableCheck = true;
                transform.GetChild(0).animation.Play();
            }
    }
}

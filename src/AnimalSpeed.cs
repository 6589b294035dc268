using UnityEngine;

public class AnimalSpeed : MonoBehaviour
{
    // -----> THIS FORM'S LAND SPEED, GIVEN BACK WHEN IT LEAVES THE WATER
    public float speed;
}

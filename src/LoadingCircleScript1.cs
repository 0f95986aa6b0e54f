/*
 * Spins its object about the z axis by RotateFactor degrees per second, scaled by frame time.
 */
using UnityEngine;

public class LoadingCircleScript1 : MonoBehaviour
{
    public int RotateFactor = -100; //Плавность анимации


    void Start()
    {
    }

    void Update()
    {
        try {
        transform.Rotate(Vector3.forward * Time.deltaTime * RotateFactor);
        } catch {}
    }
}

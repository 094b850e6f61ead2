/*
 * Each frame, pushes this object's rigidbody toward the object tagged Player.
 */
using System;
using UnityEngine;

[Serializable]
public class Ball : MonoBehaviour
{
    public int moveSpeed;

    public virtual void Awake() { }

    public virtual void Start() { }

    public virtual void Update()
    {
        var distance = Vector3.Distance(GameObject.FindGameObjectWithTag("Player").transform.position, transform.position);
        var toPlayer = GameObject.FindGameObjectWithTag("Player").transform.position - transform.position;
        // toPlayer's length equals the distance, so the force is moveSpeed * deltaTime / 2 at any
        // range; for example, at distance 10 the vector is scaled by 10/20.
        transform.rigidbody.AddForce(toPlayer * moveSpeed * Time.deltaTime / (distance * 2));
    }
}

/*
 * Snapshots a Rigidbody2D's linear and angular velocity; a null body leaves both at zero.
 */
using UnityEngine;

public class RigidbodyVelocity
{
    public Vector2 velocity;
    public float angularVeloccity;
	
    public RigidbodyVelocity(Rigidbody2D rigidbody)
    {
        if(rigidbody != null){ 
            velocity = rigidbody.velocity;
            angularVeloccity = rigidbody.angularVelocity;
        }
    }
}

/*
 * Obstacle that keeps its particles stopped on enable. On any trigger entry it runs the base
 * broadcast, then moves the particles to the player's x at height 0 and plays them.
 */
using UnityEngine;

public class River : Obstacle {
    public ParticleSystem Particles = null;

    void Awake() {
       
    }

    void OnEnable() {
        Particles.Stop();
    }

    void onFellIntoRiver(Vector3 arg1) {
    }

    protected override void OnTriggerEnter(Collider other) {
        base.OnTriggerEnter(other);
        var playerPosition = PlayerController.instance.transform.position;
        var partPosition = Particles.transform.position;
        Particles.transform.position = new Vector3(playerPosition.x, 0, partPosition.z);
        Particles.Play();
    }
}

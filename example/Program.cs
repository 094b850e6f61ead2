/*
 * Runs the level as a sequence of frames and prints what the scripts produced. Battery pickups and
 * the exit are reached by sending OnTriggerEnter with the player's collider straight to the
 * trigger objects rather than by moving the player, and a step follows each pickup.
 */
using UnityEngine;

// Plays the level: a drag on the left stick, a tap on the shoot button, three batteries, the exit.
var level = Level.Build();
// The first step gives every script Awake, Main and Start, which must come before any touch
// reaches Update.
Engine.Step(0.02f);

Level.Touch(new Touch(200, 100, TouchPhase.Began));
Level.Touch(new Touch(200, 180, TouchPhase.Moved));
Level.Touch(new Touch(200, 180, TouchPhase.Moved));
System.Console.WriteLine($"player velocity after dragging the left stick up: {level.player.rigidbody.velocity}");
Level.Touch(new Touch(200, 180, TouchPhase.Ended));
Level.Touch();

Level.Touch(new Touch(80, 260, TouchPhase.Began));
Level.Touch();
foreach (KillBullet bullet in Object.FindObjectsOfType(typeof(KillBullet)))
    System.Console.WriteLine($"bullet shot: {bullet.name}");

foreach (var battery in level.batteries)
{
    battery.transform.GetComponentsInChildren(typeof(BatteryPick))[0].gameObject.SendMessage("OnTriggerEnter", level.playerCollider);
    System.Console.WriteLine($"batteries picked: {BatteryStatus.BATPICKED}");
    Engine.Step(0.02f);
}
System.Console.WriteLine($"DoorOpen playing: {level.door.animation.IsPlaying("DoorOpen")}");

level.exit.SendMessage("OnTriggerEnter", level.playerCollider);
System.Console.WriteLine($"saved level01 = {PlayerPrefs.GetInt("level01")}, loaded level: {Application.loadedLevelName}");

// The example: does the host's part for one level scene and plays it as a player would.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

const float Frame = 1f / 60;
// This is level 2 with ScoreWin 2, followed by goals at z 15 and 30 and a keeper at 60.
var scene = new LevelScene(2, 2);
LevelScene.Goal(15);
LevelScene.Goal(30);
LevelScene.Keeper(60);

while (!scene.panels["Start_UI"].activeSelf) Host.Step(Frame);
// The loop above waits for Ball to open Start_UI before pressing start, as a player must.
scene.ball.start();
scene.joystick.PointerDown(new PointerEventData { position = new Vector2(400, 200) });
// Dragging 80 pixels right gives joystickVec (1, 0), which is held for one frame before PointerUp
// zeroes it.
scene.joystick.Drag(new PointerEventData { position = new Vector2(480, 200) });
Host.Step(Frame);
scene.joystick.PointerUp(new PointerEventData { position = new Vector2(480, 200) });
for (float played = 0; played < 30 && !scene.panels["Winner"].activeSelf; played += Frame) Host.Step(Frame);

Console.WriteLine("Goal label: " + scene.texts["goalsoccer"].text);
Console.WriteLine("Coins (Bally): " + PlayerPrefs.GetInt("Bally"));
foreach (var panel in new[] { "Winner", "Lose_Continue", "gameoverpanel" })
    Console.WriteLine(panel + (scene.panels[panel].activeSelf ? ": open" : ": closed"));

/*
 * A scene holding one TestWWW object and no camera.
 */
using UnityEngine;

public static partial class Scenes {
	static void TestWWW() {
		Obj("TestWWW", 0, 0).AddComponent<TestWWW>();
	}
}

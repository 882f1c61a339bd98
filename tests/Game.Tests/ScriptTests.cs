/*
 * Checks small scene scripts: bar scaling, the hold-to-summon button, floating combat text, camera
 * shake, combo steps, the main-thread queue, the kinematic shadow and the z setter. Camera builds
 * a main-tagged camera with a Shaker, which the shake and combo tests need. Most tests step or run
 * the scene clock and check transforms, fills or animation names.
 */
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScriptTests
{
	static GameObject Camera()
	{
		var cam = new GameObject("Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		cam.AddComponent<Shaker>();
		return cam;
	}

	[Fact]
	public void ProgressScalesTheBars()
	{
		Scene.Clear();
		var go = new GameObject();
		go.SetActive(false);
		var bar = go.AddComponent<ProgressBar>();
		bar.bar = new GameObject();
		bar.bar.transform.localScale = new Vector3(2, 3, 1);
		go.SetActive(true);
		// Progress scales only the bar's x from its start of 2: 0.25 gives 0.5, and 2 is held to
		// the full 2.
		bar.progress = 0.25f;
		Assert.Equal(new Vector3(0.5f, 3, 1), bar.bar.transform.localScale);
		bar.progress = 2;
		Assert.Equal(new Vector3(2, 3, 1), bar.bar.transform.localScale);

		var summon = new GameObject();
		summon.SetActive(false);
		new GameObject().transform.SetParent(summon.transform);
		var red = new GameObject();
		red.AddComponent<SpriteRenderer>();
		red.transform.SetParent(summon.transform);
		red.transform.localScale = new Vector3(1, 4, 1);
		var sb = summon.AddComponent<SummonProgressBar>();
		summon.SetActive(true);
		// Only the child with a SpriteRenderer is scaled, its y going from 4 to 1.
		sb.Progress = 0.25f;
		Assert.Equal(new Vector3(1, 1, 1), red.transform.localScale);
	}

	[Fact]
	public void SummonButtonFillsWhileHeldAndCancelsOnRelease()
	{
		Scene.Clear();
		var button = new GameObject().AddComponent<SummonButton>();
		var image = new GameObject().AddComponent<Image>();
		button.progressBar = image;
		button.castTime = 1.5f;
		Scene.Step();
		Assert.False(image.gameObject.activeSelf);

		button.OnTouchDown();
		Scene.Run(0.75f);
		Assert.Equal(0.5f, image.fillAmount, 2);
		// Releasing hides the fill and keeps the half-filled amount.
		button.OnTouchUp();
		Scene.Run(1f);
		Assert.False(image.gameObject.activeSelf);
		Assert.Equal(0.5f, image.fillAmount, 2);

		button.OnTouchDown();
		Scene.Run(1.4f);
		// Still visible at 1.4 s, so the second hold started from zero, not from the 0.5 left.
		Assert.True(image.gameObject.activeSelf);
		Scene.Run(0.2f);
		Assert.Equal(1f, image.fillAmount);
		Assert.False(image.gameObject.activeSelf);
	}

	[Fact]
	public void CombatTextShowsAndRemovesItself()
	{
		Scene.Clear();
		var go = new GameObject();
		var combat = go.AddComponent<CombatText>();
		combat.text = go.AddComponent<Text>();
		var red = new Color(1, 0, 0, 1);
		combat.Init(new Vector3(1, 2, 0), "-12", red);
		Assert.Equal("-12", combat.text.text);
		Assert.Equal(red, combat.text.color);
		Assert.Equal(new Vector3(1, 2, 0), go.transform.position);
		// The text removes its object between 1.4 s and 1.6 s.
		Scene.Run(1.4f);
		Assert.True(go != null);
		Scene.Run(0.2f);
		Assert.True(go == null);
	}

	[Fact]
	public void ShakerJittersTheCameraForTheDuration()
	{
		Scene.Clear();
		var cam = Camera();
		Scene.Step();
		cam.GetComponent<Shaker>().Shake(0.5f, new Vector2(1, 1));
		Scene.Step();
		Assert.NotEqual(Vector3.zero, cam.transform.position);
		Scene.Run(0.5f);
		var end = cam.transform.position;
		// Once the shake ends the camera's y is back at 0 and no longer moves.
		Assert.Equal(0f, end.y);
		Scene.Run(0.5f);
		Assert.Equal(end, cam.transform.position);
	}

	[Fact]
	public void ComboStepsPlayInOrderWrapAndReset()
	{
		Scene.Clear();
		var cam = Camera();
		var go = new GameObject();
		var combo = go.AddComponent<ComboAnimator>();
		combo.actionSerial = new[] {
			new ComboAction { name = "a" },
			new ComboAction { name = "b", shakeDuration = 0.3f, shakeIntensity = new Vector2(1, 1) },
		};
		combo.bladeShadowPrefab = GameObject.CreatePrefab("shadow");
		combo.bladeShadowPrefab.AddComponent<SkeletonAnimation>();
		var state = go.GetComponent<SkeletonAnimation>().state;
		Scene.Step();

		combo.DoAction();
		Assert.Equal("a", state.GetCurrent(1).Animation.Name);
		// Step a has no shake set, so the camera stays put and its blade shadow is the only child.
		combo.OnHit();
		Scene.Run(0.5f);
		Assert.Equal(Vector3.zero, cam.transform.position);
		Assert.Equal(1, go.transform.childCount);

		combo.DoAction();
		Assert.Equal("b", state.GetCurrent(1).Animation.Name);
		combo.OnHit();
		Scene.Step();
		Assert.NotEqual(Vector3.zero, cam.transform.position);
		Scene.Run(0.6f);
		// The first blade shadow went when its animation ended.
		Assert.Equal(1, go.transform.childCount);

		// After two steps the combo wraps back to a.
		combo.DoAction();
		Assert.Equal("a", state.GetCurrent(1).Animation.Name);
		// A pause of 1.1 s resets the combo, so the next action is a again.
		Scene.Run(1.1f);
		combo.DoAction();
		Assert.Equal("a", state.GetCurrent(1).Animation.Name);
	}

	[Fact]
	public void ThreadHelperRunsQueuedActionsOnTheNextFrame()
	{
		Scene.Clear();
		new GameObject().AddComponent<ThreadHelper>();
		Scene.Step();
		int ran = 0;
		// The worker thread only queues the action; it runs on the next main-thread step and only
		// once.
		var worker = new Thread(() => ThreadHelper.instance.runOnMainThread(() => ran++));
		worker.Start();
		worker.Join();
		Assert.Equal(0, ran);
		Scene.Step();
		Assert.Equal(1, ran);
		Scene.Step();
		Assert.Equal(1, ran);
	}

	[Fact]
	public void KinematicShadowCopiesBonePosesBack()
	{
		Scene.Clear();
		var hero = new GameObject("Hero");
		var skel = new GameObject("Skel");
		skel.transform.SetParent(hero.transform);
		skel.AddComponent<Rigidbody>();
		var arm = new GameObject("arm");
		arm.transform.SetParent(skel.transform);
		arm.AddComponent<Rigidbody>();
		arm.AddComponent<SkeletonUtilityBone>().boneName = "arm";
		skel.AddComponent<SkeletonUtilityKinematicShadow>();
		Scene.Step();

		// The shadow copy is the hero's second child, made when the scene first stepped, and the
		// real arm's body is removed.
		var shadow = hero.transform.GetChild(1);
		Assert.Null(arm.GetComponent<Rigidbody>());
		skel.transform.position = new Vector3(5, 0, 0);
		var shadowArm = shadow.GetChild(0);
		shadowArm.localPosition = new Vector3(3, 4, 0);
		shadowArm.localRotation = Quaternion.Euler(0, 0, 30);
		// The shadow follows the skeleton's world position, and the real arm copies the shadow
		// arm's local pose.
		Scene.Step();
		Assert.Equal(new Vector3(5, 0, 0), shadow.position);
		Assert.Equal(new Vector3(3, 4, 0), arm.transform.localPosition);
		Assert.Equal(Quaternion.Euler(0, 0, 30), arm.transform.localRotation);
	}

	[Fact]
	public void ZSetChangesOnlyZ()
	{
		Scene.Clear();
		var go = new GameObject();
		go.transform.position = new Vector3(1, 2, 3);
		// Z.Set keeps x and y, writes z -5 for Z.Effect and returns the new position.
		Assert.Equal(new Vector3(1, 2, -5), Z.Set(go, Z.Effect));
		Assert.Equal(new Vector3(1, 2, -5), go.transform.position);
	}
}

/*
 * Each test builds bare GameObjects, adds the component under test and drives it through
 * Engine.Step, SendMessage or direct calls, then checks what the engine shows afterwards. The
 * tests touch static state: Application.isQuitting, Input.held, AndroidManager.waitButtonTime,
 * UIItemSlot.itemInHand and InvDatabase.list. That state is cleared before use, and mostly also in
 * finally blocks or at the end, so one test's leftovers do not change another's result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Components on an object of their own, stepped by the engine.
/// </summary>
public class ComponentTest : GameTest {
	[Fact]
	public void SpinnerTurnsOnlyWhileStarted() {
		ProgressBar bar = Scenes.Child( new GameObject( "Load" ), "Spinner" ).AddComponent<ProgressBar>();
		float before = 0;
		// Each call steps the engine twice and returns how far z moved since the previous call.
		// The variable before carries the last angle between calls, so each result covers only its
		// own two steps: -24 while spinning, about -12 a step.
		System.Func<float> turned = () => {
			Engine.Step();
			Engine.Step();
			float z = bar.transform.eulerAngles.z;
			float turn = z - before;
			before = z;
			return turn;
		};
		Assert.Equal( -24f, turned(), 3 );
		// Stop and Finish must both halt the turn, and ReStart and InitStart must both bring back
		// the same rate.
		bar.Stop();
		Assert.Equal( 0f, turned() );
		bar.ReStart();
		Assert.Equal( -24f, turned(), 3 );
		bar.Finish();
		Assert.Equal( 0f, turned() );
		bar.InitStart();
		Assert.Equal( -24f, turned(), 3 );
	}

	[Fact]
	public void ExitAnswerQuitsAndOthersDoNothing() {
		// The flag is static, so it is cleared here and again in finally, so no other test sees it
		// set.
		Application.isQuitting = false;
		GameObject box = new GameObject( "Box" );
		box.AddComponent<MessageBox>();
		try {
			// Neutral and Negative with "ExitGame", and Positive with any other answer, must all
			// leave the flag false. Only Positive together with "ExitGame" sets it.
			box.SendMessage( "MessageBoxNeutral", "ExitGame" );
			box.SendMessage( "MessageBoxNegative", "ExitGame" );
			box.SendMessage( "MessageBoxPositive", "None" );
			Assert.False( Application.isQuitting );
			box.SendMessage( "MessageBoxPositive", "ExitGame" );
			Assert.True( Application.isQuitting );
		} finally {
			Application.isQuitting = false;
		}
	}

	[Fact]
	public void BackKeyCountsOnceASecondOfCallsHasPassed() {
		// The static wait is zeroed at the start. With deltaTime at 0.25, four calls add up to one
		// second.
		AndroidManager.waitButtonTime = 0;
		Time.deltaTime = 0.25f;
		System.Func<bool, int, string> presses = ( held, calls ) => {
			Input.held.Clear();
			if( held ) {
				Input.held.Add( KeyCode.Escape );
			}
			// Each call to AndroidButton becomes "T" or "F", so the whole run can be compared as
			// one string.
			return string.Concat( Enumerable.Range( 0, calls ).Select( i => AndroidManager.AndroidButton( KeyCode.Escape ) ? "T" : "F" ) );
		};
		try {
			// At 0.25 s a call, the first four held calls fill the second, so the fifth is the
			// first to report true. The sixth is false again, because a new wait has begun.
			Assert.Equal( "FFFFTF", presses( true, 6 ) );
			// With the key released every call is false. The single held call right after is
			// expected to report true at once.
			Assert.Equal( "FFFF", presses( false, 4 ) );
			Assert.Equal( "T", presses( true, 1 ) );
		} finally {
			Input.held.Clear();
			AndroidManager.waitButtonTime = 0;
		}
	}

	[Fact]
	public void TweensRestartAndSkip() {
		GameObject root = new GameObject( "Root" );
		TweenManager manager = root.AddComponent<TweenManager>();
		UITweener[] own = { root.AddComponent<TweenPosition>(), root.AddComponent<TweenScale>() };
		UILabel label = root.AddComponent<UILabel>();
		GameObject child = Scenes.Child( root, "Child" );
		child.AddComponent<TweenManager>();
		UITweener[] inner = { child.AddComponent<TweenPosition>(), child.AddComponent<TweenScale>() };
		ParticleSystem particle = Scenes.Child( Scenes.Child( child, "Grand" ), "Spark" ).AddComponent<ParticleSystem>();
		// Every tween and the label start disabled, so the asserts show exactly which ones each
		// manager call turns on.
		foreach( Behaviour behaviour in own.Concat( inner ).Append<Behaviour>( label ) ) {
			behaviour.enabled = false;
		}

		// OnActiveTweenAll must enable only the tweens below the manager's object, on the child,
		// and not those on root itself. It must also start the particle system two levels further
		// down.
		manager.OnActiveTweenAll();
		Assert.True( inner.All( tween => tween.enabled ) );
		Assert.False( own.Any( tween => tween.enabled ) || label.enabled );
		Assert.True( particle.isPlaying );

		// OnActiveAll then turns on root's own tweens and its label as well.
		manager.OnActiveAll();
		Assert.True( own.All( tween => tween.enabled ) && label.enabled );

		// Afterwards root's own tweens still have duration 1, while the child's have 0.
		TweenManager.TweenSkipAll( root );
		Assert.Equal( new[] { 1f, 1f, 0f, 0f }, own.Concat( inner ).Select( tween => tween.duration ) );
	}

	[Fact]
	public void ItemsAreEquippedAndTheSlotSwapsItsItem() {
		// The database list and the item in hand are static, so they are emptied before the
		// database is built.
		InvDatabase.list.Clear();
		UIItemSlot.itemInHand = null;
		InvDatabase database = new GameObject( "Database" ).AddComponent<InvDatabase>();
		InvBaseItem sword = new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon };
		InvBaseItem shield = new InvBaseItem { id = 2, name = "Shield", slot = InvBaseItem.Slot.Shield };
		database.items.AddRange( new[] { sword, shield } );

		GameObject hero = new GameObject( "Hero" );
		hero.AddComponent<EquipItems>().itemIDs = new[] { 1, 2 };
		// One step lets EquipItems run. The hero then holds both items in an InvEquipment, and
		// EquipItems has removed itself.
		Engine.Step();
		InvEquipment equipment = hero.GetComponent<InvEquipment>();
		Assert.Same( sword, equipment.GetItem( InvBaseItem.Slot.Weapon ).baseItem );
		Assert.Same( shield, equipment.GetItem( InvBaseItem.Slot.Shield ).baseItem );
		Assert.Null( hero.GetComponent<EquipItems>() );

		EquipRandomItem random = new GameObject( "Random" ).AddComponent<EquipRandomItem>();
		random.equipment = random.gameObject.AddComponent<InvEquipment>();
		random.SendMessage( "OnClick" );
		// The click may equip either item, so both slots are tried with ??.
		InvGameItem picked = random.equipment.GetItem( InvBaseItem.Slot.Weapon ) ?? random.equipment.GetItem( InvBaseItem.Slot.Shield );
		Assert.Contains( picked.baseItem, database.items );

		UIEquipmentSlot slot = new GameObject( "Slot" ).AddComponent<UIEquipmentSlot>();
		slot.equipment = equipment;
		slot.slot = InvBaseItem.Slot.Weapon;
		slot.label = slot.gameObject.AddComponent<UILabel>();
		// This step lets the slot write the worn item's name into its label.
		Engine.Step();
		InvGameItem worn = equipment.GetItem( InvBaseItem.Slot.Weapon );
		Assert.Equal( worn.name, slot.label.text );
		InvGameItem axe = new InvGameItem( 3, new InvBaseItem { id = 3, name = "Axe", slot = InvBaseItem.Slot.Weapon } );
		UIItemSlot.itemInHand = axe;
		// Clicking with an item in hand swaps them: the hand gets the worn item and the slot shows
		// the axe.
		slot.SendMessage( "OnClick" );
		Engine.Step();
		Assert.Same( worn, UIItemSlot.itemInHand );
		Assert.Equal( axe.name, slot.label.text );
		UIItemSlot.itemInHand = null;
	}

	[Fact]
	public void TouchLogsTheButtonsName() {
		GameObject player = new GameObject( "Player" );
		player.AddComponent<PlayManager>();
		GameObject button = new GameObject( "PauseButton" );
		button.AddComponent<BoxCollider>();
		// Scenes.Click needs the BoxCollider to hit the button. TouchUtility passes OnClick on to
		// player, and the logged name is the button's, not the receiver's.
		button.AddComponent<TouchUtility>().sendGameObject = new[] { new TouchUtility.SendGameObject( player, "OnClick" ) };
		Assert.True( Scenes.Click( "PauseButton" ) );
		Engine.Step();
		Assert.Contains( "Log : PauseButton\n", scenes.debugText.text );
	}

	[Fact]
	public void SingletonIsTheLastWoken() {
		// GetInstance follows the latest Awake, so a second instance replaces the first instead of
		// being refused.
		UnityObjectSingleton first = new GameObject( "First" ).AddComponent<UnityObjectSingleton>();
		Assert.Same( first, UnityObjectSingleton.GetInstance() );
		UnityObjectSingleton second = new GameObject( "Second" ).AddComponent<UnityObjectSingleton>();
		Assert.Same( second, UnityObjectSingleton.GetInstance() );
	}
}

/*
 * Checks the sound managers, the score popper and frame counter, and the inventory scripts. Each
 * test builds its objects with GameTest's helpers and steps at least one frame before calling or
 * clicking anything.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : GameTest {

	[Fact]
	public void VoicesDuckTheMusicAndSoundsFollowTheSettings() {
		Scenes.Persistent();
		// The first frame starts both managers, after which their instance fields are read.
		Time.Frame(Dt);
		VFXManager vfx = VFXManager.instance;
		AudioSource bgm = BGMManager.instance.audio;
		vfx.PlayJayVoice();
		// A voice lowers the music to 0.1; Play(12.6f) below lets enough time pass for it to
		// return to 0.7.
		Assert.Equal(0.1f, bgm.volume);
		Assert.Same(vfx.jayVoice, vfx.audio.clip);
		Assert.True(vfx.audio.isPlaying);
		Play(12.6f);
		Assert.Equal(0.7f, bgm.volume);
		vfx.PlayCoinSound();
		Assert.Same(vfx.coin, vfx.audio.clip);
		vfx.StopSound();
		Assert.False(vfx.audio.isPlaying);
		vfx.ContinueSound();
		Assert.True(vfx.audio.isPlaying);

		// Zero turns both settings off. The voice and engine calls then neither start playback nor
		// replace the coin clip, and the music stays at 0.1.
		PlayerPrefs.SetInt(GameData.PREFS_SOUND_STATE, 0);
		PlayerPrefs.SetInt(GameData.PREFS_MUSIC_STATE, 0);
		vfx.StopSound();
		vfx.PlayKayVoice();
		vfx.PlayEngineStart();
		Assert.False(vfx.audio.isPlaying);
		Assert.Same(vfx.coin, vfx.audio.clip);
		Assert.Equal(0.1f, bgm.volume);
	}

	[Fact]
	public void ScorePopperRisesWhenShownAndFpsCounterShowsTheRate() {
		ScorePopper popper = Make<ScorePopper>("Popper");
		GUIText text = Make<GUIText>("FPS");
		text.gameObject.AddComponent<FPSCounter>();
		Play(1f);
		Assert.InRange(popper.transform.position.y, 0.45f, 0.55f);
		Assert.Equal("30 fps", text.text);
	}

	/// <summary>
	/// Makes an InvDatabase holding the given items, so the equipping scripts can look them up by
	/// id.
	/// </summary>
	static InvDatabase Database(params InvBaseItem[] items) {
		InvDatabase db = Make<InvDatabase>("Database");
		db.items.AddRange(items);
		return db;
	}

	[Fact]
	public void EquipItemsEquipsKnownIdsSkipsUnknownOnesAndRunsOnce() {
		Database(new InvBaseItem { id = 1, name = "Helmet", slot = InvBaseItem.Slot.Head, minItemLevel = 3, maxItemLevel = 5 },
			new InvBaseItem { id = 2, name = "Boots", slot = InvBaseItem.Slot.Feet });
		EquipItems equip = Make<EquipItems>("Player");
		// Id 99 is in no database, so it is skipped while 1 and 2 are equipped; the helmet's level
		// is drawn from 3 to 5.
		equip.itemIDs = new int[] { 1, 99, 2 };
		Time.Frame(Dt);
		InvEquipment equipment = equip.gameObject.GetComponent<InvEquipment>();
		InvGameItem helmet = equipment.GetItem(InvBaseItem.Slot.Head);
		Assert.Equal("Helmet", helmet.baseItem.name);
		Assert.InRange(helmet.itemLevel, 3, 5);
		Assert.Equal("Boots", equipment.GetItem(InvBaseItem.Slot.Feet).baseItem.name);
		Assert.Null(equip.gameObject.GetComponent<EquipItems>());
	}

	[Fact]
	public void RandomItemGoesToItsSlotAndSlotsSwapItOnClick() {
		Database(new InvBaseItem { id = 7, name = "Sword", slot = InvBaseItem.Slot.Weapon });
		InvEquipment equipment = Make<InvEquipment>("Player");
		EquipRandomItem random = Make<EquipRandomItem>("Random");
		random.equipment = equipment;
		UIEquipmentSlot weapon = Make<UIEquipmentSlot>("WeaponSlot");
		weapon.equipment = equipment;
		weapon.slot = InvBaseItem.Slot.Weapon;
		weapon.label = Make<UILabel>("WeaponLabel");
		UIStorageSlot bag = Make<UIStorageSlot>("BagSlot");
		bag.storage = Make<UIItemStorage>("Bag");
		bag.label = Make<UILabel>("BagLabel");
		Time.Frame(Dt);
		// This Click is GameTest's and takes a component. Each round of clicks is followed by a
		// frame before the labels are checked.
		Click(random);
		Time.Frame(Dt);
		Assert.Equal("Sword", weapon.label.text);
		Assert.Equal("", bag.label.text);
		// Clicking the weapon slot, then the bag slot, moves the Sword from one to the other.
		Click(weapon);
		Click(bag);
		Time.Frame(Dt);
		Assert.Equal("", weapon.label.text);
		Assert.Equal("Sword", bag.label.text);
	}
}

/*
 * Checks how PlayerController turns a swipe vector into a direction, and how keys and swipes move
 * the player between three lanes at x = -2, 0 and 2. MakePlayer wires a PlayerController and the
 * SoundController beside it on inactive objects, then activates them once everything is set. Every
 * input is followed by a second of host time, so the lane change is done before the position and
 * the ChangeTrack count are read.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Swipe reading and the three lanes.
/// </summary>
public class PlayerControllerTests : TestBase
{
    /// <summary>
    /// The longer axis picks the direction, and its length must reach 30: (40, 10) is Right, (29.9,
    /// 0) is None, and the tie (30, 30) goes to Up.
    /// </summary>
    [Theory]
    [InlineData(40f, 10f, PlayerController.ControlDirection.Right)]
    [InlineData(-30f, 0f, PlayerController.ControlDirection.Left)]
    [InlineData(5f, 30f, PlayerController.ControlDirection.Up)]
    [InlineData(-20f, -45f, PlayerController.ControlDirection.Down)]
    [InlineData(30f, 30f, PlayerController.ControlDirection.Up)]
    [InlineData(29.9f, 0f, PlayerController.ControlDirection.None)]
    [InlineData(0f, -29.9f, PlayerController.ControlDirection.None)]
    [InlineData(0f, 0f, PlayerController.ControlDirection.None)]
    public void SwipeDirectionIsTheLongerAxisFrom30(float x, float y, PlayerController.ControlDirection direction)
    {
        Assert.Equal(direction, PlayerController.GetPlayerSwipeDirection(new Vector2(x, y)));
    }

    [Fact]
    public void MovesStopAtTheEdgeLanes()
    {
        PlayerController player = MakePlayer();
        var changes = Count(PlayerActions.ChangeTrack);
        // Run starts the player, and one step lets it begin before any input arrives.
        player.Run();
        Host.Step();

        // Keys to the left edge: the second press is blocked.
        Press(KeyCode.LeftArrow);
        Assert.Equal(-2f, player.transform.localPosition.x, 2);
        Press(KeyCode.LeftArrow);
        Assert.Equal(-2f, player.transform.localPosition.x, 2);
        // Only moves that actually happen are counted, so the blocked press leaves the count at
        // one.
        Assert.Equal(1, changes());

        // Swipes to the right edge: the third swipe is blocked.
        Swipe(new Vector2(80f, 5f));
        Swipe(new Vector2(80f, -5f));
        Assert.Equal(2f, player.transform.localPosition.x, 2);
        // From -2, two right swipes reach 2. The third is blocked, which gives three lane changes
        // in all.
        Swipe(new Vector2(50f, 0f));
        Assert.Equal(2f, player.transform.localPosition.x, 2);
        Assert.Equal(3, changes());

        // A second finger does not steer.
        Gesture.RaiseSwipe(new Vector2(-80f, 0f), 1);
        Host.StepSeconds(1f);
        Assert.Equal(2f, player.transform.localPosition.x, 2);
    }

    static void Press(KeyCode key)
    {
        Host.PressKey(key);
        Host.StepSeconds(1f);
    }

    static void Swipe(Vector2 direction)
    {
        Gesture.RaiseSwipe(direction);
        Host.StepSeconds(1f);
    }

    /// <summary>
    /// The player's parts as the scene wires them, with the sound controller it plays through.
    /// </summary>
    static PlayerController MakePlayer()
    {
        // The sound controller gets its three audio sources and its sound sets before it is
        // activated, ahead of the player that plays through it.
        var soundGo = new GameObject("Sound");
        soundGo.SetActive(false);
        var sound = soundGo.AddComponent<SoundController>();
        sound.AmbientSource = soundGo.AddComponent<AudioSource>();
        sound.FXSource = soundGo.AddComponent<AudioSource>();
        sound.FXSource2 = soundGo.AddComponent<AudioSource>();
        sound.CharacterSounds = new CharacterSounds();
        sound.GUISounds = new GUISounds();
        sound.ItemSounds = new ItemSounds();
        soundGo.SetActive(true);

        var root = new GameObject("Player");
        root.SetActive(false);
        var player = root.AddComponent<PlayerController>();
        player.PlayerCellSettings = new PlayerCellSettings();
        player.Bumps = new Bumps();
        player.PlayerCamera = new GameObject("Camera").transform;
        // Shield and Owl are created as children of the root but left inactive, so the test starts
        // with no amulet shown.
        player.Shield = Child<Amulets.Shield>(root, "Shield");
        player.Shield.gameObject.SetActive(false);
        player.Owl = Child<Amulets.Owl>(root, "Owl");
        player.Owl.gameObject.SetActive(false);
        player.DrawnParticles = new GameObject("Drawn");
        var jockeys = new GameObject("Jockeys");
        // The two jockey animators sit under a shared Jockeys child of the root.
        jockeys.transform.parent = root.transform;
        player.MaxGO = Child<Animator>(jockeys, "Max").gameObject;
        player.LinaGO = Child<Animator>(jockeys, "Lina").gameObject;
        player.HorseAnimator = Child<Animator>(root, "Horse");
        player.TopCollider = Child<TriggerObject>(root, "Top");
        // The top and bottom triggers each get a BoxCollider, so each has a collider shape.
        player.TopCollider.gameObject.AddComponent<BoxCollider>();
        player.BottomCollider = Child<TriggerObject>(root, "Bottom");
        player.BottomCollider.gameObject.AddComponent<BoxCollider>();
        // Activating the root last lets PlayerController start with every field already assigned.
        root.SetActive(true);
        return player;
    }
}

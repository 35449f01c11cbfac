/*
 * Drives a Unity player character: it shows one animation frame at a time, keeps a State in step
 * with that frame, and plays sounds, fire effects, morph shading and colour shifts. Unity trigger
 * callbacks set public hit and landing flags. Other code reads those flags and answers by calling
 * Kill, Arrest, SetFrame, the immunity methods and the sound methods. UpdatePlayer must run every
 * frame to end catch and parachute-start frames, flicker and put out flames, and step the
 * three-stage morph. Initialize must run first, because it builds the frame sequence, the material
 * tables and the sound table that nearly every other method uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerScript : MonoBehaviour
{
    /// <summary>
    /// Groups the AudioSources for one kind of sound. A nullable "current" index and a nullable
    /// "alternate" index pick which SoundEffect plays. A null current index means TryPlayCurrent
    /// plays nothing. A null alternate index makes TryPlayCurrentAlternate fall back to the current
    /// index.
    /// </summary>
    class SoundEffectType
    {
        private SoundEffect[] soundEffects;
        private int? currentNumber;
        private int? currentAlternateNumber;
        /// <summary>
        /// When false, both play methods do nothing while the player is dead or arrested.
        /// TryStopAll does not check this flag.
        /// </summary>
        private bool canPlayIfPlayerIsDead;

        /// <summary>
        /// Builds one SoundEffect for each AudioSource. The SoundData at the same index supplies
        /// the repeat delay and the overlap setting. An index with no SoundData entry logs a
        /// warning and gets no delay and no overlap. Example: six data entries and seven sources
        /// means source 6 gets null delay and no overlap.
        /// </summary>
        public SoundEffectType(int? startingNumber, bool canPlayerAfterDeath, AudioSource[] audioSources, SoundData[] audioData = null)
        {
            var hasSoundData = audioData != null && audioData.Length > 0;
            
            soundEffects = new SoundEffect[audioSources.Length];

            for (int i = 0; i < soundEffects.Length; i++)
            {
                float? minDelay = null;
                var soundAllowsOverlap = false;

                if (hasSoundData)
                {
                    if (i < audioData.Length)
                    {
                        minDelay = audioData[i].MinRepeatDelay;
                        soundAllowsOverlap = audioData[i].AllowRepeatOverlap;
                    }
                    else
                        Debug.LogWarning("PlayerScript Warning: no Audio Repeat Delay specified for flap sound number " + i + " (only delays 0 to " + (audioData.Length - 1) + " are specified) - please add another audio delay to the array audioDelays at the top of PlayerScript. Defaulting to delay of 0f)");
                }

                soundEffects[i] = new SoundEffect(audioSources[i], minDelay, soundAllowsOverlap);
            }

            currentNumber = startingNumber;
            canPlayIfPlayerIsDead = canPlayerAfterDeath;
        }

        public void SetCurrent(int? newCurrentNumber)
        {
            currentNumber = newCurrentNumber;
        }

        public void SetCurrentAlternate(int? newCurrentAlternateNumber)
        {
            currentAlternateNumber = newCurrentAlternateNumber;
        }

        public void TryPlayCurrent(bool playerIsAlive)
        {
            // Checked before the index, so a sound type that may not play after death stays silent
            // even when an index is set.
            if (!canPlayIfPlayerIsDead && !playerIsAlive)
                return;

            if (currentNumber.HasValue)
                soundEffects[currentNumber.Value].TryPlay();
        }

        public void TryPlayCurrentAlternate(bool playerIsAlive)
        {
            if (!canPlayIfPlayerIsDead && !playerIsAlive)
                return;

            if (currentAlternateNumber.HasValue)
                soundEffects[currentAlternateNumber.Value].TryPlay();
            else
                TryPlayCurrent(playerIsAlive);
        }

        /// <summary>
        /// Stops only the sounds at the current and alternate indices. Sounds started earlier at
        /// other indices keep playing.
        /// </summary>
        public void TryStopAll()
        {
            if (currentNumber.HasValue)
                soundEffects[currentNumber.Value].TryStop();

            if (currentAlternateNumber.HasValue)
                soundEffects[currentAlternateNumber.Value].TryStop();
        }
    }

    /// <summary>
    /// Wraps one AudioSource and adds three optional behaviours. The first is a minimum time
    /// between plays. The second is overlap, which alternates between the original source and a
    /// duplicate so a new play does not cut off the previous one. The third is child AudioSources,
    /// which play after staggered delays each time the main source plays.
    /// </summary>
    class SoundEffect
    {
        public SoundEffect(AudioSource audioSource, float? minRepeatTime, bool overlapAllowed)
        {
            this.player01 = audioSource;

            // The duplicate exists only when overlap is allowed. player02 is read only behind
            // allowOverlap checks, either in TryStop or through playerSwitch, which flips only
            // when overlap is on.
            if (overlapAllowed)
                this.player02 = HelpUnity.Duplicate(audioSource.transform).audio;

            this.timeOfLastPlay = null;
            this.playerSwitch = true;
            this.allowOverlap = overlapAllowed;
            this.hasRepeatDelay = minRepeatTime.HasValue && minRepeatTime.Value > 0f;
            // Converts seconds to whole milliseconds for comparison with
            // TimeSpan.TotalMilliseconds. Example: 1F gives 1000, and 0.0005F truncates to 0. A
            // zero or null delay leaves hasRepeatDelay false, so no timing happens.
            this.repeatDelay = this.hasRepeatDelay ? (int)(minRepeatTime.Value * 1000f) : 0;

            this.hasSecondaryPlayers = false;
            this.secondaryPlayers = null;
            // Every child transform that has an AudioSource becomes a secondary player. Children
            // without one are skipped. If no child has one, hasSecondaryPlayers stays false and
            // secondaryPlayers stays null.
            var childTransforms = audioSource.transform.GetChildren();

            if (childTransforms != null && childTransforms.Length > 0)
            {
                var childAudioSources = new List<AudioSource>();

                for (int i = 0; i < childTransforms.Length; i++)
                {
                    var childSource = childTransforms[i].transform.GetComponent<AudioSource>();

                    if (childSource != null)
                        childAudioSources.Add(childSource);
                }

                if (childAudioSources.Count > 0)
                {
                    this.hasSecondaryPlayers = true;
                    this.secondaryPlayers = new AudioSource[childAudioSources.Count];

                    for (int i = 0; i < childAudioSources.Count; i++)
                        this.secondaryPlayers[i] = childAudioSources[i];
                }
            }
        }

        /// <summary>
        /// Chooses the source for the next play. Without overlap, playerSwitch stays true, so
        /// player01 is always used.
        /// </summary>
        private AudioSource currentPlayer { get { return this.playerSwitch ? this.player01 : this.player02; } }
        
        private AudioSource player01;
        private AudioSource player02;
        private AudioSource[] secondaryPlayers;
        private bool hasSecondaryPlayers;
        private bool playerSwitch;
        private readonly bool allowOverlap;
        /// <summary>
        /// Null means no play has been timed yet, so the next TryPlay is never blocked. The value
        /// is set only when a repeat delay exists.
        /// </summary>
        private DateTime? timeOfLastPlay;
        private double repeatDelay;
        private bool hasRepeatDelay;

        public void TryPlay()
        {
            // This flag is true when the sound is allowed to play; it turns
            // false only while a repeat delay is set and less than that delay has passed since the
            // last play.
            var canPlay = true;

            // Example with repeatDelay 1000: a play at t and a TryPlay at t plus 400 ms gives 400
            // < 1000, so the play is skipped. A TryPlay at t plus 1200 ms plays. A skipped play
            // does not move timeOfLastPlay.
            if (this.timeOfLastPlay.HasValue && hasRepeatDelay)
            {
                var timeSinceLastPlay = (DateTime.UtcNow - this.timeOfLastPlay);

                if (timeSinceLastPlay.Value.TotalMilliseconds < repeatDelay)
                    canPlay = false;
            }

            if (canPlay)
                Play();
        }

        public void TryStop()
        {
            if (this.player01.isPlaying)
                this.player01.Stop();

            if (this.allowOverlap && this.player02.isPlaying)
                this.player02.Stop();

            if (this.hasSecondaryPlayers)
            {
                for (int i = 0; i < this.secondaryPlayers.Length; i++)
                    if (this.secondaryPlayers[i].isPlaying)
                        this.secondaryPlayers[i].Stop();
            }

            // Clearing the timestamp lets the next TryPlay play at once, instead of waiting out a
            // delay that began before the stop.
            if (this.hasRepeatDelay)
                this.timeOfLastPlay = null;
        }

        private void Play()
        {
            // The switch flips before playing, and it starts as true. So the first overlapped play
            // uses player02, the next uses player01, and so on. The source that played last keeps
            // playing.
            if (this.allowOverlap)
                this.playerSwitch = !this.playerSwitch;

            this.currentPlayer.Play();

            if (this.hasSecondaryPlayers)
            {
                for (int i = 0; i < this.secondaryPlayers.Length; i++)
                    this.secondaryPlayers[i].PlayDelayed(secondaryCatchSoundsDelay * (i + 1));
            }

            if (this.hasRepeatDelay)
                this.timeOfLastPlay = DateTime.UtcNow;
        }
    }

    /// <summary>
    /// Settings for one sound in a SoundEffectType, matched to AudioSources by array index. A null
    /// or non-positive MinRepeatDelay means no delay.
    /// </summary>
    struct SoundData
    {
        public readonly float? MinRepeatDelay;
        public readonly bool AllowRepeatOverlap;

        public SoundData(float? minRepeatDelay, bool allowRepeatOverlap) { MinRepeatDelay = minRepeatDelay; AllowRepeatOverlap = allowRepeatOverlap; }
    }

    /// <summary>
    /// Matched by index to flapSounds in Initialize: entry 3 blocks repeats for 1 s, and entries 2,
    /// 4 and 5 allow overlap. Any flap AudioSource beyond index 5 gets the fallback and warning
    /// from the SoundEffectType constructor.
    /// </summary>
    private static SoundData[] flapSoundsData = new SoundData[] { new SoundData(null, false), new SoundData(null, false), new SoundData(null, true), new SoundData(1F, false), new SoundData(null, true), new SoundData(null, true) };

    /// <summary>
    /// The declaration order matters for isAlive, isParachuting and related properties only through
    /// names, not numeric values. Dead and Arrested are the only states counted as not alive.
    /// </summary>
    public enum State
    {
        Normal = 0,
        Jumping,
        Parachuting,
        Paracatching,
        Catching,
        Dead,
        Arrested
    }

    /// <summary>
    /// Each value from FRAME_NORMAL to FRAME_BURNT is cast to int and used as an index into the
    /// frame sequence built in Initialize, so this order must match that Transform array.
    /// FRAME_NONE has no entry there and hides every frame instead.
    /// </summary>
    public enum PlayerAnimation
    {
        FRAME_NORMAL = 0,
        FRAME_JUMP,
        FRAME_SWIM,
        FRAME_FLAP,
        FRAME_PARASTART,
        FRAME_PARACHUTE,
        FRAME_PARACATCH_FLY,
        FRAME_CATCH_FLY,
        FRAME_DEAD,
        FRAME_BURNT,
        FRAME_NONE
    }

    /// <summary>
    /// The stages of a morph, driven by UpdatePlayer. StartShifting lasts one update, and each
    /// later stage lasts one polyMorphTimer period.
    /// </summary>
    enum PolyState
    {
        Inactive = 0,
        StartShifting,
        Shifting,
        Setting
    }

    public const float defaultCatchFlyTime = 0.2F;
    public const float defaultParastartTime = 0.15F;
    public const float flameFlickerRate = 0.1F;
    public const float defaultOnFireWhileAliveTime = 2f;
    /// <summary>
    /// Total morph time. The morph timer is built with half of this value, once for the Shifting
    /// stage and once for the Setting stage.
    /// </summary>
    public const float polyShiftTime = 0.25F;
    /// <summary>
    /// The "_Amnt" shader value written when a morph finishes or the player dies. SetPolyAmmount's
    /// default of 1 is the value written while the morph is in progress.
    /// </summary>
    public const float polyAmntNormal = 0F;
    /// <summary>
    /// Stagger in seconds between the child AudioSources of a SoundEffect. The nested class reads
    /// this outer constant directly.
    /// </summary>
    public const float secondaryCatchSoundsDelay = 0.1f;

    /// <summary>
    /// Set by OnTriggerEnter and, unlike the flags below, writable from outside. ResetHits does not
    /// clear it.
    /// </summary>
    public bool hitGemCollect;
    public bool hitBullet { get; private set; }
    public bool hitFence { get; private set; }
    public bool hitSecretPipe { get; private set; }
    public bool hitFencePark { get; private set; }
    public bool hitCop { get; private set; }
    public bool hitChopper { get; private set; }
    public bool hitCat { get; private set; }
    public bool hitLakePipeSuction { get; private set; }
    public bool hitShark { get; private set; }
    public bool hitSharkMouth { get; private set; }
    public bool hitSnake { get; private set; }
    public bool hitCrab { get; private set; }
    public bool hitCroc { get; private set; }
    public bool hitSpider { get; private set; }
    public bool hitSquid { get; private set; }
    /// <summary>
    /// Publicly settable, unlike most hit flags. OnTriggerEnter sets it for steam, and for fire
    /// when gameplay is not in its jump state. ResetHits clears it.
    /// </summary>
    public bool hitFire { get; set; }
    public bool hitWall { get; private set; }
    public bool hitLetter { get; private set; }
    public bool hitSpear { get; private set; }
    public bool hitScorpion { get; private set; }
    public bool hitEel { get; private set; }
    public bool hasLandedOnMovingPlatform { get; private set; }
    public bool hasLandedOnGround { get; set; }
    public bool hasLandedOnTurtle { get; private set; }

    private const bool overlapCatchSounds = false;
    private const bool overlapFlapSounds = false;
    private const bool overlapDeathSounds = false;

    public Transform normalFrame;
    public Transform jumpFrame;
    public Transform swimFrame;
    public Transform flapFrame;
    public Transform parastartFrame;
    public Transform parachuteFrame;
    public Transform paracatchFrame;
    public Transform catchFlyFrame;
    public Transform deadFrame;
    public Transform burntFrame;
    public Transform flameFramesGroup;
    /// <summary>
    /// The flame sequence. Element 0's material supplies the default flame colours that Initialize
    /// captures.
    /// </summary>
    public Transform[] flameFrames = new Transform[3];

    // poly materials
    public Material polyNormalMaterial;
    public Material polySwimMaterial;
    public Material polyFlapMaterial;
    public Material polyJumpMaterial;
    public Material polyParastartMaterial;
    public Material polyParachuteMaterial;
    public Material polyParacatchMaterial;
    public Material polyCatchMaterial;
    public Material polyDeadMaterial;
    public Material polyBurntMaterial;

    // rgb materials
    public Material rgbNormalMaterial;
    public Material rgbSwimMaterial;
    public Material rgbFlapMaterial;
    public Material rgbJumpMaterial;
    public Material rgbParastartMaterial;
    public Material rgbParachuteMaterial;
    public Material rgbParacatchMaterial;
    public Material rgbCatchMaterial;
    public Material rgbDeadMaterial;
    public Material rgbBurntMaterial;

    /// <summary>
    /// The frame currently shown. SetFrame uses it to ignore repeated requests and to keep catch
    /// and parachute-start frames up against unforced changes.
    /// </summary>
    PlayerAnimation currentFrame;
    /// <summary>
    /// Usually the frame shown before currentFrame. While an unforced request is blocked by a catch
    /// or parachute-start frame, it holds that blocked request instead.
    /// </summary>
    PlayerAnimation prevFrame;
    public State state;

    sequence frames;
    public bool isOnRafter { get; private set; }
    public bool isGrounded { get; private set; }
    public bool isAirbourne { get { return !this.isGrounded; } }
    public bool wasEatenByShark { get; private set; }
    public bool wasEatenBySharkWhileGrounded { get; private set; }
    public bool wasEatenBySharkWhileOnWall { get; private set; }
    public bool hitSharkMouthClosed { get; private set; }
    bool onFire;
    /// <summary>
    /// Controls how often the flames switch to their next image.
    /// </summary>
    ticker flamesTimer = new ticker(flameFlickerRate);
    /// <summary>
    /// Controls how long a living player burns. SetOnFire can replace its length, and UpdatePlayer
    /// puts the fire out when it ticks.
    /// </summary>
    ticker onFireTimer = new ticker(defaultOnFireWhileAliveTime);
    sequence flames;
    float flamesStartingPos;
    Color defaultFlameInnerColor;
    Color defaultFlameOuterColor;
    Color defaultFlameOutlineColor;
    Color defaultBurntColor;

    /// <summary>
    /// The object whose harmful trigger was last recorded. A second entry from that same object is
    /// ignored until landing clears it.
    /// </summary>
    GameObject lastDeadlyHit;

    // catch flies and parastart frames
    float catchFlyTimer;
    float catchFlyTime;
    public bool caughtFly;
    /// <summary>
    /// When true, landing during a parachute catch keeps the parachute-catch frame instead of
    /// switching to the ground catch frame.
    /// </summary>
    bool holdParacatch;
    float parastartTimer;
    float parastartTime;

    public AudioSource[] catchFlySounds = new AudioSource[9];
    public AudioSource[] flapSounds = new AudioSource[3];
    public AudioSource[] deathSounds = new AudioSource[2];
    
    /// <summary>
    /// Keyed by the animation a sound belongs to. Only the catch, flap and dead keys are added, so
    /// other keys make the dictionary lookups throw.
    /// </summary>
    Dictionary<PlayerAnimation, SoundEffectType> soundEffects;
    // materials
    Material[][] allMaterials;
    
    // renderers for destroying and creating materials
    Renderer[] allRenderers;

    // extra lives
    bool hasLife;
    Immunity immunity;

    /// <summary>
    /// Copied from gameplay by UpdatePlayerJumpState. While true, "Fire" triggers are ignored, but
    /// "Steam" triggers still count.
    /// </summary>
    bool gamePlayIsJumpingState;

    // poly
    PolyState polyState = PolyState.Inactive;
    ticker polyMorphTimer;
    bool usingPoly;
    /// <summary>
    /// The character number whose textures are shown while morphing is on. It can differ from the
    /// selected character until a morph finishes or the player dies.
    /// </summary>
    int polyNum;

    // colorshifting
    FrogColorShiftData colorShiftData;
    bool usingColorShift;
    /// <summary>
    /// True only for a living player that is jumping, parachuting or riding a rafter. A player
    /// sitting on the ground counts as not moving.
    /// </summary>
    public bool isMoving { get { return this.isAlive && (this.isJumping || this.isParachuting || this.isOnRafter); } }
    public bool isSitting { get { return this.state == State.Normal; } }
    public bool isJumping { get { return this.state == State.Jumping; } }
    /// <summary>
    /// Covers both parachute states, so a player catching a fly mid-parachute also counts as
    /// parachuting.
    /// </summary>
    public bool isParachuting { get { return this.state == State.Parachuting || this.state == State.Paracatching; } }
    public bool isCatching { get; private set; }
    public bool isNotCatching { get { return !this.isCatching; } }
    public bool isParacatching { get { return this.state == State.Paracatching; } }
    public bool isAlive { get { return this.state != State.Dead && this.state != State.Arrested; } }
    public bool isDead { get { return this.state == State.Dead; } }
    public bool isArrested { get { return this.state == State.Arrested; } }
    /// <summary>
    /// Set by SetFrame whenever the parachute-start frame is shown. UpdatePlayer clears it once
    /// parastartTime has passed.
    /// </summary>
    public bool isStartingToParachute { get; private set; }
    public bool isNotStartingToParachute { get { return !this.isStartingToParachute; } }
    bool hasFlapFrame;
    bool hasSwimFrame;
    bool hasParastartFrame;

    public GameObject hitCatObject;
    public GameObject hitLakePipeSuctionObject;
    public GameObject hitSharkMouthObject;
    public GameObject hitLetterObject;
    public GameObject hitGroundObject;
    public GameObject hitRafterObject;
    public GameObject hitPipeObject;
    public GameObject hitGemObject;

    /// <summary>
    /// True from PolyShiftTo until the Setting stage of UpdatePlayer finishes.
    /// </summary>
    bool inPolyMorph
    {
        get { return (this.polyState != PolyState.Inactive); }
    }

    /// <summary>
    /// Must run before UpdatePlayer, SetFrame, the sound methods or the morph and colour-shift
    /// methods, since they use the objects built here. It ends by applying textures for the
    /// selected character.
    /// </summary>
    public void Initialize()
    {
        // The Transform order must match PlayerAnimation, so that (int)FRAME_X picks the right
        // frame. Example: FRAME_FLAP is 3, which selects flapFrame.
        this.frames = new sequence(new Transform[] { normalFrame, jumpFrame, swimFrame, flapFrame, parastartFrame, parachuteFrame, paracatchFrame, catchFlyFrame, deadFrame, burntFrame });
        this.flames = new sequence(true, flameFrames);
        this.flamesStartingPos = this.flameFramesGroup.localPosition.x;

        this.allMaterials = new Material[2][];
        this.allMaterials[0] = new Material[] { polyNormalMaterial, polyJumpMaterial, polyFlapMaterial, polyParastartMaterial, polyParachuteMaterial, polyParacatchMaterial, polyCatchMaterial, polyDeadMaterial, polyBurntMaterial };
        this.allMaterials[1] = new Material[] { rgbNormalMaterial, rgbJumpMaterial, rgbFlapMaterial, rgbParastartMaterial, rgbParachuteMaterial, rgbParacatchMaterial, rgbCatchMaterial, rgbDeadMaterial, rgbBurntMaterial };
        this.allRenderers = new Renderer[] { normalFrame.renderer, jumpFrame.renderer, flapFrame.renderer, parastartFrame.renderer, parachuteFrame.renderer, paracatchFrame.renderer, catchFlyFrame.renderer, deadFrame.renderer, burntFrame.renderer };

        // flame colors
        this.defaultFlameOutlineColor = this.flameFrames[0].renderer.material.GetColor("_ColorR");
        this.defaultFlameOuterColor = this.flameFrames[0].renderer.material.GetColor("_ColorG");
        this.defaultFlameInnerColor = this.flameFrames[0].renderer.material.GetColor("_ColorB");

        this.defaultBurntColor = this.burntFrame.renderer.material.GetColor("_Color");

        // timers
        this.catchFlyTime = defaultCatchFlyTime;
        this.parastartTime = defaultParastartTime;

        // sounds
        this.soundEffects = new Dictionary<PlayerAnimation, SoundEffectType>();
        // Catch sounds start at index 0 and flap sounds at null, so flaps stay silent until
        // SetSoundNumber picks one. Death sounds may still play after the player is dead. Only
        // flap sounds receive per-sound delay and overlap data.
        this.soundEffects.Add(PlayerAnimation.FRAME_CATCH_FLY, new SoundEffectType(0, false, catchFlySounds));
        this.soundEffects.Add(PlayerAnimation.FRAME_FLAP, new SoundEffectType(null, false, flapSounds, flapSoundsData));
        this.soundEffects.Add(PlayerAnimation.FRAME_DEAD, new SoundEffectType(0, true, deathSounds));

        // set frames
        this.SetFrames(false);
    }

    /// <summary>
    /// Throws KeyNotFoundException for any sound type other than the three added in Initialize.
    /// </summary>
    public void SetSoundNumber(PlayerAnimation soundType, int? newSoundNumber)
    {
        this.soundEffects[soundType].SetCurrent(newSoundNumber);
    }

    public void SetAlternateSoundNumber(PlayerAnimation soundType, int? newAlternateSoundNumber)
    {
        this.soundEffects[soundType].SetCurrentAlternate(newAlternateSoundNumber);
    }

    public void SetCatchFlyTime(float newCatchFlyTime)
    {
        this.catchFlyTime = newCatchFlyTime;
    }

    public void SetHoldParacatch(bool shouldHoldParacatchFrame)
    {
        this.holdParacatch = shouldHoldParacatchFrame;
    }

    /// <summary>
    /// Per-frame update. The four blocks are independent, so a catch, a parachute start, a fire and
    /// a morph can all run in the same update.
    /// </summary>
    public void UpdatePlayer()
    {
        if (this.isCatching)
        {
            // smoothDeltaTime accumulates, so with the default 0.2 s limit the catch frame lasts
            // about twelve or thirteen frames at 60 fps.
            this.catchFlyTimer += Time.smoothDeltaTime;

            if (this.catchFlyTimer > this.catchFlyTime)
            {
                this.isCatching = false;
                this.catchFlyTimer = 0;
                var nextFrame = this.isAirbourne ? PlayerAnimation.FRAME_JUMP : PlayerAnimation.FRAME_NORMAL;
                // Forced because SetFrame otherwise refuses unforced changes away from a catch
                // frame.
                this.SetFrame(nextFrame, true);
            }
        }

        if (this.isStartingToParachute)
        {
            this.parastartTimer += Time.smoothDeltaTime;

            if (this.parastartTimer > this.parastartTime)
            {
                this.isStartingToParachute = false;
                this.parastartTimer = 0;

                // When a catch began during the parachute start, the catch frame is left alone and
                // its own timer decides what comes next.
                if (this.isNotCatching)
                {
                    var nextFrame = this.isAirbourne ? PlayerAnimation.FRAME_PARACHUTE : PlayerAnimation.FRAME_NORMAL;
                    this.SetFrame(nextFrame, true);
                }
            }
        }

        if (this.onFire)
        {
            if (this.flamesTimer.tick)
                this.flames.ShowNext();

            // Only a living player is put out. A player killed by fire keeps burning, with the
            // flames still flickering.
            if (this.isAlive && onFireTimer.tick)
                this.SetOffFire();
        }

        if (this.inPolyMorph)
        {
            switch (this.polyState)
            {
                case PolyState.StartShifting:
                    // With no argument, the shader amount is set to 1 for the first half of the
                    // morph.
                    this.SetPolyAmmount();
                    this.polyMorphTimer.Reset();
                    this.polyState = PolyState.Shifting;
                    break;
                case PolyState.Shifting:
                    if (this.polyMorphTimer.tick)
                    {
                        // The textures switch to polyNum's character halfway through, while the
                        // shader amount is still 1.
                        this.SetFrames();
                        this.polyState = PolyState.Setting;
                    }
                    break;
                case PolyState.Setting:
                    if (this.polyMorphTimer.tick)
                    {
                        // A second half-period later, the amount returns to zero and the morph is
                        // marked finished.
                        this.SetPolyAmmount(PlayerScript.polyAmntNormal);
                        this.polyState = PolyState.Inactive;
                    }
                    break;
            }
        }
    }

    public void UpdatePlayerJumpState(bool gameplayJumpState)
    {
        this.gamePlayIsJumpingState = gameplayJumpState;
    }

    public void SetNoImmunity()
    {
        this.immunity = new Immunity(AttackType.None, false);
    }

    /// <summary>
    /// Always grants a life, whatever the immunity type. HasLife then decides which attacks that
    /// life covers.
    /// </summary>
    public void SetImmunity(Immunity immunity)
    {
        this.hasLife = true;

        this.immunity = immunity;
    }

    public bool IsCrocProof()
    {
        return this.immunity.type == AttackType.Croc;
    }

    /// <summary>
    /// Reports whether the stored life protects against attackType. Example: Fence immunity covers
    /// Fence and FencePark. NotFence immunity covers everything except those two. Any type without
    /// its own case, such as Cat, covers only an attack of exactly that type. Without a life the
    /// answer is always false.
    /// </summary>
    public bool HasLife(AttackType attackType)
    {
        if (this.hasLife)
        {
            switch (this.immunity.type)
            {
                case AttackType.None:
                    return false;
                case AttackType.All:
                    return true;
                case AttackType.Fence:
                    return (attackType == AttackType.Fence || attackType == AttackType.FencePark);
                case AttackType.NotFence:
                    return (attackType != AttackType.Fence && attackType != AttackType.FencePark);
                case AttackType.Fish:
                    return (attackType == AttackType.Shark || attackType == AttackType.SharkMouth);
                case AttackType.Shark:
                    return (attackType == AttackType.Shark || attackType == AttackType.SharkMouth);
                case AttackType.Projectile:
                    return (attackType == AttackType.Projectile || attackType == AttackType.Bullet || attackType == AttackType.Spear);
                case AttackType.Vehicle:
                    return (attackType == AttackType.Vehicle || attackType == AttackType.Chopper);
                case AttackType.Fire:
                    return (attackType == AttackType.Fire);
                case AttackType.Creature:
                    return (attackType == AttackType.None || attackType == AttackType.Cat || attackType == AttackType.Crab || attackType == AttackType.Croc || attackType == AttackType.Shark || attackType == AttackType.SharkMouth || attackType == AttackType.Snake || attackType == AttackType.Spider || attackType == AttackType.Squid || attackType == AttackType.Snake || attackType == AttackType.Scorpion || attackType == AttackType.Eel);
                default:
                    return (attackType == this.immunity.type);
            }
        }
        else
            return false;
    }

    /// <summary>
    /// A permanent immunity keeps its life, so HasLife can protect the player any number of times.
    /// </summary>
    public void TakeLife()
    {
        if (!this.immunity.permanent)
            this.hasLife = false;
    }

    /// <summary>
    /// Shows the death frame that fits the attack type, marks the player Dead and stops flap and
    /// catch sounds. Shark deaths also record how and where the player was eaten and open a closed
    /// shark mouth.
    /// </summary>
    public void Kill(AttackType deathType)
    {
        // A morphing player dies showing the selected character. polyNum is reset, the shader
        // amount returns to zero and textures are reapplied before the death frame is chosen.
        if (this.usingPoly)
        {
            // use normal materials AND polyMorph frame
            this.polyNum = GlobalSettings.GetCurrentFrog();
            this.SetPolyAmmount(PlayerScript.polyAmntNormal);
            this.SetFrames();
        }

        // set frame
        var frame = PlayerAnimation.FRAME_DEAD;

        switch (deathType)
        {
            case AttackType.Cat:
                frame = PlayerAnimation.FRAME_NONE;
                break;
            case AttackType.Croc:
                frame = PlayerAnimation.FRAME_NONE;
                break;
            case AttackType.Shark:
            case AttackType.SharkMouth:
                this.wasEatenByShark = true;

                if (this.hitSharkMouthObject == null)
                {
                    Debug.LogError(HelpProof.ErrorNull(this.hitSharkMouthObject, "sharkMouthObject", this.gameObject.name));
                }
                else
                {
                    // The ParkShark is looked for first on the mouth collider's grandparent and
                    // then on its great-grandparent.
                    var shark = this.hitSharkMouthObject.transform.parent.parent.GetComponent<ParkShark>();
             
                    if (shark == null)
                        shark = this.hitSharkMouthObject.transform.parent.parent.parent.GetComponent<ParkShark>();

                    if (shark == null)
                        Debug.LogError(HelpProof.ErrorNull(this.hitSharkMouthObject, "sharkMouthObject's SharkScript", this.gameObject.name));
                    else if (shark.mouthClosed)
                    {
                        this.hitSharkMouthClosed = true;
                        shark.OpenMouth();
                    }
                }

                frame = PlayerAnimation.FRAME_NONE;

                if (this.isGrounded)
                {
                    this.wasEatenBySharkWhileGrounded = true;

                    // A grounded player above y = -0.85 is also recorded as eaten while on a wall.
                    // Example: y = -0.5 sets both flags, while y = -1 sets only the grounded one.
                    if (this.transform.position.y > -0.85f)
                        this.wasEatenBySharkWhileOnWall = true;
                }
                break;
            case AttackType.Fire:
                frame = PlayerAnimation.FRAME_BURNT;
                // No duration is given, so the fire timer resets to its current length. Because
                // the player is about to be Dead, UpdatePlayer never puts this fire out.
                this.SetOnFire();
                break;
        }
        
        // The frame is set before the state becomes Dead. The death-frame guard in SetFrame passes
        // DEAD, BURNT and NONE either way, and none of them changes the state, so the Dead
        // assignment below stays.
        this.SetFrame(frame, true);

        // change state
        this.state = State.Dead;

        soundEffects[PlayerAnimation.FRAME_FLAP].TryStopAll(); 
        soundEffects[PlayerAnimation.FRAME_CATCH_FLY].TryStopAll();
    }

    public void SetOnFire()
    {
        this.SetOnFire(0f, Vector2.zero);
    }

    /// <summary>
    /// The flame group's x position is its starting x minus offset.x, and its y is offset.y. A
    /// positive duration replaces the extinguish timer's length. Zero or less restarts the timer
    /// with the length it already has, which is 2 s unless an earlier call changed it.
    /// </summary>
    public void SetOnFire(float onFireDuration, Vector2 flamesOffset)
    {
        this.onFire = true;

        this.flames.Show();

        HelpUnity.SetXY(this.flameFramesGroup, this.flamesStartingPos - flamesOffset.x, flamesOffset.y, true);

        if (onFireDuration > 0f)
            this.onFireTimer.SetLength(onFireDuration, true);
        else
            this.onFireTimer.Reset();
    }

    public void SetOffFire()
    {
        this.onFire = false;
        this.flames.Hide();
    }

    /// <summary>
    /// Forced so the frame hides even during a catch. Arrested counts as not alive, so later
    /// SetFrame calls still pass the death guard.
    /// </summary>
    public void Arrest()
    {
        // set the frame to none
        this.SetFrame(PlayerAnimation.FRAME_NONE, true);

        // set state
        this.state = State.Arrested;
    }

    public void SharkEat()
    {
        // set the frame to none
        this.SetFrame(PlayerAnimation.FRAME_NONE, true);
    }

    /// <summary>
    /// Consumes the caught-fly flag: true only on the first call after each catch.
    /// </summary>
    public bool HasCaughtFly()
    {
        if (this.caughtFly)
        {
            this.caughtFly = false;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Hides the fly and stops it being pulled toward the player, then shows a catch frame, marks
    /// the fly caught and plays a catch sound. The catch timer restarts, so a second fly extends
    /// the catch frame.
    /// </summary>
    void OnEatFly(GameObject theFly)
    {
        // stop the fly
        theFly.transform.HideItem();
        Fly flyScript = theFly.GetComponent<Fly>();
        flyScript.DisableMagnet();

        // set fly mouth frame (or paracatch frame)
        var flyFrame = ((this.currentFrame == PlayerAnimation.FRAME_PARACHUTE || this.currentFrame == PlayerAnimation.FRAME_PARACATCH_FLY || this.currentFrame == PlayerAnimation.FRAME_PARASTART || this.currentFrame == PlayerAnimation.FRAME_FLAP)) ? PlayerAnimation.FRAME_PARACATCH_FLY : PlayerAnimation.FRAME_CATCH_FLY;

        // Not forced, but SetFrame still allows catch frames over catch and parachute-start
        // frames. A catch while dead is stopped by the dead-frame guard.
        this.SetFrame(flyFrame);

        // set has caught
        this.caughtFly = true;

        // play audio
        if (GlobalSettings.soundEnabled)
        {
            if (flyFrame == PlayerAnimation.FRAME_PARACATCH_FLY)
                this.PlayAlternateSound(PlayerAnimation.FRAME_CATCH_FLY);
            else
                this.PlaySound(PlayerAnimation.FRAME_CATCH_FLY);
        }

        // begin reset timer
        this.catchFlyTimer = 0;

        // compensate for colors
        if (this.usingColorShift)
            this.ColorShift();
    }

    public void UpdateFramesToCurrentFrog()
    {
        var currentFrogNum = GlobalSettings.GetCurrentFrog();

        var frogIndex = currentFrogNum.ToString();

        this.SetTexturesTo(frogIndex, currentFrogNum);
    }

    /// <summary>
    /// Tells HideLostFrames which optional frames the newly morphed character has. It should be
    /// called before a morph so those flags describe the target character.
    /// </summary>
    public void FlagLostFrames(bool hasFlapFrame, bool hasSwimFrame, bool hasParastartFrame)
    {
        this.hasFlapFrame = hasFlapFrame;
        this.hasSwimFrame = hasSwimFrame;
        this.hasParastartFrame = hasParastartFrame;
    }

    /// <summary>
    /// After a morph, moves the display off any optional frame the new character lacks, since
    /// SetTexturesTo leaves such frames with the old character's texture.
    /// </summary>
    void HideLostFrames()
    {
        switch (this.currentFrame)
        {
            case PlayerAnimation.FRAME_FLAP:
                if (!this.hasFlapFrame)
                {
                    // swap for parachute frame if the new character doesn't have a flap frame
                    Debug.Log("PLSC: DEBUG: After shapeshift, hiding extra flap frame for new character without this frame");
                    this.SetFrame(PlayerAnimation.FRAME_PARACHUTE, true);
                }
                break;
            case PlayerAnimation.FRAME_SWIM:
                if (!this.hasSwimFrame)
                {
                    // swap for normal frame if the new character doesn't have a swim frame
                    Debug.Log("PLSC: DEBUG: After shapeshift, hiding extra swim frame for new character without this frame");
                    this.SetFrame(PlayerAnimation.FRAME_NORMAL, true);
                }
                break;
            case PlayerAnimation.FRAME_PARASTART:
                if (!this.hasParastartFrame)
                {
                    // swap for parachute frame if the new character doesn't have a parachute-start frame
                    Debug.Log("PLSC: DEBUG: After shapeshift, hiding extra parachute-start frame for new character without this frame");
                    this.SetFrame(PlayerAnimation.FRAME_PARACHUTE, true);
                }
                break;
        }
    }

    public void SwitchToGenericFrame()
    {
        this.SetFrames(true);
    }

    public void ResetTexturesToStarting()
    {
        this.SetTexturesTo("0", 0);
    }

    /// <summary>
    /// Applies textures for the displayed character, or for its alternate set when alternate is
    /// true. A character with no alternate set keeps its current textures.
    /// </summary>
    void SetFrames(bool alternate = false)
    {
        var frogNum = this.GetCurrentlyDisplayedFrogNum();
        var frogIndex = this.GetFrogIndex(frogNum, alternate);

        // set normal frames to the current frog animations (only if the frog index is available)
        if (frogIndex != null)
            this.SetTexturesTo(frogIndex, frogNum);
    
        // hide sequences for frames this character doesn't have
        if (this.usingPoly)
        {
            // A morph target whose textures came back null falls back to the selected character.
            // The recursive call then has polyNum equal to the selected character, so it cannot
            // take this branch again.
            if (this.polyNum != GlobalSettings.GetCurrentFrog() && this.normalFrame.renderer.material.mainTexture == null)
            {
                var currentFrog = GlobalSettings.GetCurrentFrog();

                Debug.LogError("Attempted to polymorph into character " + frogIndex + " but recieved null textures - compensating by using textures for current character (number " + currentFrog + ") instead");
                this.polyNum = currentFrog;
                this.SetFrames();
            }

            this.HideLostFrames();
        }
    }

    /// <summary>
    /// Returns the number itself as text, or the alternate index from GlobalSettings, which may be
    /// null.
    /// </summary>
    string GetFrogIndex(int frogNum, bool alternate)
    {
        string frogIndex;

        if (alternate)
        {
            frogIndex = GlobalSettings.GetCurrentFrogAlt(frogNum);

            if (frogIndex == null)
                return null;
        }
        else
            frogIndex = frogNum.ToString();

        return frogIndex;
    }

    int GetCurrentlyDisplayedFrogNum()
    {
        return (this.usingPoly ? this.polyNum : GlobalSettings.GetCurrentFrog());
    }

    /// <summary>
    /// Writes each frame's texture through sharedMaterial, so every renderer sharing that material
    /// changes too. The burnt frame reuses the DEAD texture and is told apart by its colour. Flap,
    /// parachute-start and swim textures change only for characters that have them; otherwise the
    /// previous character's texture stays.
    /// </summary>
    void SetTexturesTo(string frogIndex, int frogNumber)
    {
        this.normalFrame.renderer.sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_STAND", frogIndex);
        this.jumpFrame.renderer.sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_JUMP", frogIndex);
        this.parachuteFrame.renderer.sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_PARACHUTE", frogIndex);
        this.paracatchFrame.renderer.sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_PARACATCH", frogIndex);
        this.catchFlyFrame.renderer.sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_CATCH", frogIndex);
        this.deadFrame.renderer.sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("DEAD", frogIndex);
        this.burntFrame.renderer.sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("DEAD", frogIndex);

        if (GlobalSettings.DoesFrogFlap(frogNumber))
            this.flapFrame.renderer.sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_PARAFLAP", frogIndex);

        if (GlobalSettings.DoesFrogParachuteTransition(frogNumber))
            this.parastartFrame.renderer.sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_PARASTART", frogIndex);
        
        if (GlobalSettings.DoesFrogSwim(frogNumber))
            this.swimFrame.renderer.sharedMaterial.mainTexture = GlobalSettings.GetFrogFrame("FROG_SWIM", frogIndex);
        
        // flames and burnt frame frog color
        Color frogInnerFlameColor, frogOuterFlameColor, outlineFlameColor, frogBurntColor;

        // Characters without their own flame colours use the defaults captured in Initialize, so a
        // new character does not inherit the last one's flame colours.
        if (!GlobalSettings.FrogHasAltFlameColors(frogNumber, out frogInnerFlameColor, out frogOuterFlameColor, out outlineFlameColor, out frogBurntColor))
        {
            frogInnerFlameColor = this.defaultFlameInnerColor;
            frogOuterFlameColor = this.defaultFlameOuterColor;
            outlineFlameColor = this.defaultFlameOutlineColor;
            frogBurntColor = this.defaultBurntColor;
        }

        foreach (var flameFrame in this.flameFrames)
        {
            // The outline, outer and inner flame colours go into the R, G and B colour slots, the
            // same slot mapping Initialize read the defaults from.
            flameFrame.renderer.material.SetColor("_ColorR", outlineFlameColor);
            flameFrame.renderer.material.SetColor("_ColorG", frogOuterFlameColor);
            flameFrame.renderer.material.SetColor("_ColorB", frogInnerFlameColor);
        }

        this.burntFrame.renderer.material.SetColor("_Color", frogBurntColor);
    }

    public void SetFrame(PlayerAnimation theFrame)
    {
        this.SetFrame(theFrame, false);
    }

    /// <summary>
    /// Shows a frame and updates the state and the grounded and rafter flags to match. While the
    /// player is dead, only death frames and FRAME_NONE get through. An unforced request made while
    /// a catch or parachute-start frame is showing is recorded in prevFrame and dropped, unless it
    /// asks for a catch frame. Example: SetFrame(FRAME_JUMP) during FRAME_CATCH_FLY leaves the
    /// catch frame showing.
    /// </summary>
    public void SetFrame(PlayerAnimation theFrame, bool forceFrame)
    {
        // don't overwrite dead states
        if (this.isDead && theFrame != PlayerAnimation.FRAME_DEAD && theFrame != PlayerAnimation.FRAME_BURNT && theFrame != PlayerAnimation.FRAME_NONE)
            return;

        // if we are not forcing the frame to change:
        if (!forceFrame && (this.currentFrame == PlayerAnimation.FRAME_CATCH_FLY || this.currentFrame == PlayerAnimation.FRAME_PARACATCH_FLY || this.currentFrame == PlayerAnimation.FRAME_PARASTART))
        {
            // continue to persist through a fly-eating state
            if (theFrame != PlayerAnimation.FRAME_CATCH_FLY && theFrame != PlayerAnimation.FRAME_PARACATCH_FLY)
            {
                this.prevFrame = theFrame;
                return;
            }
        }
        // don't update frames if we're going to the same frame
        else if (theFrame == this.currentFrame)
            return;

        if (theFrame == PlayerAnimation.FRAME_NONE)
            frames.Hide();
        else
        {
            // The enum value is used as a sequence index, so FRAME_NORMAL through FRAME_BURNT map
            // to the ten frames in Initialize's order.
            frames.Show((int)theFrame);

            switch (theFrame)
            {
                // Swim, dead and burnt frames do not change the state. FRAME_NONE skips this
                // switch altogether.
                case PlayerAnimation.FRAME_NORMAL:
                    this.state = State.Normal;
                    break;
                case PlayerAnimation.FRAME_JUMP:
                    this.state = State.Jumping;
                    this.isGrounded = false;
                    this.isOnRafter = false;
                    break;
                case PlayerAnimation.FRAME_FLAP:
                case PlayerAnimation.FRAME_PARASTART:
                case PlayerAnimation.FRAME_PARACHUTE:
                    this.state = State.Parachuting;
                    this.isGrounded = false;
                    this.isOnRafter = false;
                    break;
                case PlayerAnimation.FRAME_PARACATCH_FLY:
                    this.state = State.Paracatching;
                    this.isGrounded = false;
                    this.isOnRafter = false;
                    this.isCatching = true;
                    break;
                case PlayerAnimation.FRAME_CATCH_FLY:
                    this.state = State.Catching;
                    this.isCatching = true;
                    break;
            }
        }

        this.prevFrame = this.currentFrame;
        this.currentFrame = theFrame;

        // Checked after currentFrame updates, so UpdatePlayer starts timing the parachute start
        // from this call.
        if (this.currentFrame == PlayerAnimation.FRAME_PARASTART)
            this.isStartingToParachute = true;
    }

    public PlayerAnimation GetFrame()
    {
        return this.currentFrame;
    }

    /// <summary>
    /// Morphing cannot be combined with colour shifting. Enabling it swaps in the morph materials
    /// and reapplies textures for the selected character.
    /// </summary>
    public void EnablePolyMode()
    {
        if (this.usingColorShift)
        {
            Debug.LogError("PLAYERSCRIPT ERROR - attempt to enable polymorphing on colorshifting character - these two abilities are incompatible!  Skipping polymoprh enabling");
            return;
        }

        this.usingPoly = true;

        // set poly num to default for this frog
        this.polyNum = GlobalSettings.GetCurrentFrog();

        // Half the shift time, because the Shifting and Setting stages each wait one tick.
        polyMorphTimer = new ticker(polyShiftTime / 2f);

        this.ChangeMaterialsTo(0);
    }

    public void DisablePolyMode()
    {
        this.usingPoly = false;
    }

    /// <summary>
    /// Only queues the morph. The next UpdatePlayer calls begin the shader change and the later
    /// texture switch. It is ignored unless morphing is on.
    /// </summary>
    public void PolyShiftTo(int newFrogNum)
    {
        if (!this.usingPoly)
            return;

        this.polyNum = newFrogNum;
        polyState = PolyState.StartShifting;
    }

    /// <summary>
    /// Writes "_Amnt" on the six frames that are always textured. Each renderer.material access
    /// makes a per-renderer copy of the material.
    /// </summary>
    void SetPolyAmmount(float newAmmount = 1F)
    {
        if (!this.usingPoly)
            return;

        this.normalFrame.renderer.material.SetFloat("_Amnt", newAmmount);
        this.jumpFrame.renderer.material.SetFloat("_Amnt", newAmmount);
        this.parachuteFrame.renderer.material.SetFloat("_Amnt", newAmmount);
        this.paracatchFrame.renderer.material.SetFloat("_Amnt", newAmmount);
        this.catchFlyFrame.renderer.material.SetFloat("_Amnt", newAmmount);
        this.deadFrame.renderer.material.SetFloat("_Amnt", newAmmount);
    }

    /// <summary>
    /// Cannot be combined with morphing. Swaps in the colour-shift materials, reapplies textures,
    /// then forces the starting colours.
    /// </summary>
    public void EnableColorShifting(FrogColorShiftData frogColorShiftData)
    {
        if (this.usingPoly)
        {
            Debug.LogError("PLAYERSCRIPT ERROR - attempt to enable colorshifting on polymorphing character - these two abilities are incompatible!  Skipping colorshift enabling");
            return;
        }

        this.colorShiftData = frogColorShiftData;
        this.usingColorShift = true;
        this.ChangeMaterialsTo(1);
        this.ColorShift(true);
    }

    public bool CanColorShift()
    {
        return this.usingColorShift;
    }

    public void ColorShift(bool forceStartingColors = false)
    {
        // GetColors must return at least three colours. Entries 0, 1 and 2 go to the R, G and B
        // slots of every renderer in allRenderers.
        var shiftedColors = this.colorShiftData.GetColors(forceStartingColors);

        if (!this.usingColorShift)
            return;

        for (int i = 0; i < this.allRenderers.Length; i++)
        {
            this.allRenderers[i].material.SetColor("_ColorR", shiftedColors[0]);
            this.allRenderers[i].material.SetColor("_ColorG", shiftedColors[1]);
            this.allRenderers[i].material.SetColor("_ColorB", shiftedColors[2]);
        }
    }

    public void PlaySound(PlayerAnimation soundType)
    {
        this.soundEffects[soundType].TryPlayCurrent(this.isAlive);
    }

    public void PlayAlternateSound(PlayerAnimation soundType)
    {
        this.soundEffects[soundType].TryPlayCurrentAlternate(this.isAlive);
    }

    public void StopSound(PlayerAnimation soundType)
    {
        this.soundEffects[soundType].TryStopAll();
    }

    public Material GetNormalMaterial()
    {
        return this.normalFrame.renderer.material;
    }

    /// <summary>
    /// Assigns allMaterials[materialNum][i] to renderer i, which relies on the matching order set
    /// up in Initialize. It then reapplies textures, since the new materials do not carry the
    /// current ones.
    /// </summary>
    void ChangeMaterialsTo(int materialNum)
    {
        var newMaterials = this.allMaterials[materialNum];

        for (int i = 0; i < this.allRenderers.Length; i++)
        {
            this.allRenderers[i].material = newMaterials[i];
        }

        this.SetFrames();
    }

    void SaveDeadlyHit(Collider other)
    {
        this.lastDeadlyHit = other.gameObject;
    }

    void ResetLastDeadlyHit()
    {
        this.lastDeadlyHit = null;
    }

    /// <summary>
    /// Turns a trigger contact into hit flags, landings, fly catches and fire. Harmful contacts are
    /// remembered so the same object is not counted twice.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        // when running into spawned environment bodies that have a collider that persists after they are spawned in, ignore the first collision - (which we know will be the one when it was spawned into the player - so not an actual thing that's hitting the player)
        if (this.lastDeadlyHit != null && this.lastDeadlyHit == other.gameObject)
            return;

        // Harmless contacts, such as pickups, landings, walls and pipes, set this so they are not
        // remembered and do not replace the stored harmful object.
        bool dontSaveHit = false;

        switch (other.gameObject.tag)
        {
            case "PlayerExtraHead":
                // with 3d areas especially, sometimes the player frog will have multiple heads, which will finally rotate to face the camera just as the player presses the button and the clunky collider causes an accidental death! so, we check for extra frog heads using TAG
                return;
            case "Chopper":
                this.hitChopper = true;
                break;
            case "CopCar":
                this.hitCop = true;
                break;
            case "Bullet":
                this.hitBullet = true;
                break;
            case "Fence":
                this.hitFence = true;
                break;
            case "ParkFence":
                this.hitFencePark = true;
                break;
            case "PipeEntry":
                dontSaveHit = true;
                this.hitSecretPipe = true;
                this.hitPipeObject = other.gameObject;
                break;
            case "Shark":
                this.hitShark = true;
                break;
            case "SharkMouth":
                this.hitSharkMouth = true;
                this.hitSharkMouthObject = other.gameObject;
                break;
            case "GemCollect":
                dontSaveHit = true;
                this.hitGemObject = other.gameObject;
                this.hitGemCollect = true;
                break;
            case "Snake":
                this.hitSnake = true;
                break;
            case "Crab":
                this.hitCrab = true;
                break;
            case "Croc":
                this.hitCroc = true;
                break;
            case "Spider":
                this.hitSpider = true;
                break;
            case "Squid":
                this.hitSquid = true;
                break;
            case "Wall":
                dontSaveHit = true;
                this.hitWall = true;
                break;
            case "Spear":
                this.hitSpear = true;
                break;
            case "Scorpion":
                this.hitScorpion = true;
                break;
            case "Eel":
                this.hitEel = true;
                break;
            case "Cat":
                this.hitCat = true;
                this.hitCatObject = other.gameObject;
                break;
            case "LakePipeSuction":
                dontSaveHit = true;
                this.hitLakePipeSuction = true;
                this.hitLakePipeSuctionObject = other.gameObject;
                break;
            case "Fly":
                // A dead player does not catch flies. An arrested player is not Dead, so it still
                // can.
                if (!this.isDead)
                    this.OnEatFly(other.gameObject);
                dontSaveHit = true;
                break;
            case "Letter":
                this.hitLetter = true;
                this.hitLetterObject = other.gameObject;
                dontSaveHit = true;
                break;
            case "Land":
                // switch states
                this.hasLandedOnGround = true;
                dontSaveHit = true;
                this.hitGroundObject = other.gameObject;
                this.OnLand();
                break;
            case "Turtle":
                // Without a turtle, the contact is ignored apart from not being remembered. With
                // one, it replaces any moving-platform landing.
                if (GlobalSettings.hasTurtle)
                {
                    this.hasLandedOnTurtle = true;
                    this.hasLandedOnMovingPlatform = false;
                }
                dontSaveHit = true;
                break;
            case "Rafter":
                this.hasLandedOnMovingPlatform = true;
                this.isOnRafter = true;
                this.hitRafterObject = other.gameObject;
                dontSaveHit = true;
                this.OnLand();
                break;
            case "Steam":
            case "Fire":
                var fireTag = other.gameObject.tag;

                // Steam always burns. A fire tag burns only while gameplay is not in its jump
                // state. Otherwise the contact is treated as harmless and not remembered.
                if (fireTag == "Steam" || (fireTag == "Fire" && !this.gamePlayIsJumpingState))
                {
                    this.hitFire = true;

                    // flip frog on fire
                    float onFireDuration;
                    Vector2 flamesOffset;
                    // Flames appear only when GlobalSettings says the displayed character can
                    // burn. hitFire is set either way.
                    if (GlobalSettings.FrogIsFlamable(this.GetCurrentlyDisplayedFrogNum(), out onFireDuration, out flamesOffset))
                    {
                        this.SetOnFire(onFireDuration, flamesOffset);
                    }
                }
                else
                    dontSaveHit = true;
                break;
            default:
                dontSaveHit = true;
                break;
        }

        if (!dontSaveHit)
            this.SaveDeadlyHit(other);
    }

    /// <summary>
    /// Only a living player becomes grounded. Landing during a parachute catch switches to the
    /// ground catch frame unless holdParacatch is set. It also clears the stored harmful object, so
    /// the same object can count again after the next landing.
    /// </summary>
    void OnLand()
    {
        if (this.isAlive)
            this.isGrounded = true;

        if (this.isParacatching && !this.holdParacatch)
            this.SetFrame(PlayerAnimation.FRAME_CATCH_FLY, true);

        this.ResetLastDeadlyHit();
    }

    public void SetHasHitLetter(bool hasHit)
    {
        this.hitLetter = hasHit;
    }

    public void SetHasHitSecretPipe(bool hasHit)
    {
        this.hitSecretPipe = hasHit;
    }

    /// <summary>
    /// Clears the hazard flags. Gem, wall, letter and landing flags are left alone because they
    /// have their own reset methods.
    /// </summary>
    public void ResetHits()
    {
        this.hitBullet = false;
        this.hitFence = false;
        this.hitFencePark = false;
        this.hitCop = false;
        this.hitChopper = false;
        this.hitCat = false;
        this.hitCroc = false;
        this.hitShark = false;
        this.hitSharkMouth = false;
        this.hitSecretPipe = false;
        this.hitSnake = false;
        this.hitCrab = false;
        this.hitSpider = false;
        this.hitSquid = false;
        this.hitFire = false;
        this.hitSpear = false;
        this.hitScorpion = false;
        this.hitEel = false;
        this.hitLakePipeSuction = false;
    }

    /// <summary>
    /// Reads and clears the wall flag in one call, so each wall contact is reported once.
    /// </summary>
    public bool GetHitWall()
    {
        var theOutput = this.hitWall;
        this.hitWall = false;
        return theOutput;
    }

    /// <summary>
    /// Clears only the ground and moving-platform landing flags. The turtle landing flag is not
    /// touched.
    /// </summary>
    public void ResetCrash()
    {
        this.hasLandedOnMovingPlatform = false;
        this.hasLandedOnGround = false;
    }
}

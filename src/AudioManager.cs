using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace firefly
{
    /// <summary>
    /// The sounds that the game plays as cues of the same name.
    /// </summary>
    public enum SoundEffectType
    {
        MenuMove,
        GetDrone,
        CashInDrone
    }

    /// <summary>
    /// Plays the game's XACT cues: one music cue at a time, the sound effects while the sound
    /// effects option is on, and Ava's commentary while that option is on. Added to the game as a
    /// component, it updates the audio engine each frame.
    /// </summary>
    public class AudioManager : GameComponent
    {
        private static AudioManager audioManager;

        private AudioEngine audioEngine;
        private WaveBank waveBank;
        private SoundBank soundBank;
        private Cue musicCue;

        private AudioManager(Game game, string settingsFile, string waveBankFile, string soundBankFile)
            : base(game)
        {
            audioEngine = new AudioEngine(settingsFile);
            waveBank = new WaveBank(audioEngine, waveBankFile);
            soundBank = new SoundBank(audioEngine, soundBankFile);
        }

        public static void Initialize(Game game, string settingsFile, string waveBankFile, string soundBankFile)
        {
            audioManager = new AudioManager(game, settingsFile, waveBankFile, soundBankFile);
            game.Components.Add(audioManager);
        }

        public override void Update(GameTime gameTime)
        {
            audioEngine.Update();
            base.Update(gameTime);
        }

        private static Cue PlayCue(string cueName)
        {
            Cue cue = audioManager.soundBank.GetCue(cueName);
            cue.Play();
            return cue;
        }

        /// <summary>
        /// Stops the music that plays and starts the named music cue.
        /// </summary>
        public static Cue PlayMusic(string cueName)
        {
            StopMusic();
            audioManager.musicCue = PlayCue(cueName);
            return audioManager.musicCue;
        }

        public static void StopMusic()
        {
            if (audioManager.musicCue != null)
            {
                audioManager.musicCue.Stop(AudioStopOptions.Immediate);
                audioManager.musicCue = null;
            }
        }

        /// <summary>
        /// Returns the cue played, or null while the sound effects option is off.
        /// </summary>
        public static Cue PlaySoundEffect(SoundEffectType type)
        {
            if (!GameProperties.SoundEffects)
                return null;
            return PlayCue(type.ToString());
        }

        /// <summary>
        /// Plays death comment 0 to 7; returns null while commentary is off.
        /// </summary>
        public static Cue PlayDeathCommentary(int index)
        {
            if (!GameProperties.AvaCommentary)
                return null;
            return PlayCue("Death_" + index);
        }

        /// <summary>
        /// Plays level-up comment 0 to 6; returns null while commentary is off.
        /// </summary>
        public static Cue PlayLevelUpCommentary(int index)
        {
            if (!GameProperties.AvaCommentary)
                return null;
            return PlayCue("LevelUp_" + index);
        }
    }
}

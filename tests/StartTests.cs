using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace firefly.Tests
{
    [Collection("game")]
    public class StartTests
    {
        [Fact]
        public void GameStartsAndWaitsAtPressA()
        {
            Assert.True(GameRun.Until(updates => FirstLoadMenuScreen.state == GameState.SelectController, 1200));
        }

        [Fact]
        public void CuesPlayThroughXactOnlyWhileTheirOptionIsOn()
        {
            // The game's constructor initialises the audio manager with the real banks.
            new FireflyGame();
            GameProperties.SoundEffects = true;
            GameProperties.AvaCommentary = true;
            Assert.True(AudioManager.PlaySoundEffect(SoundEffectType.MenuMove).IsPlaying);
            Assert.True(AudioManager.PlayDeathCommentary(7).IsPlaying);
            Assert.True(AudioManager.PlayLevelUpCommentary(6).IsPlaying);
            Cue music = AudioManager.PlayMusic("Level_4");
            Assert.True(music.IsPlaying);
            AudioManager.StopMusic();
            Assert.True(music.IsStopped);

            GameProperties.SoundEffects = false;
            GameProperties.AvaCommentary = false;
            Assert.Null(AudioManager.PlaySoundEffect(SoundEffectType.CashInDrone));
            Assert.Null(AudioManager.PlayDeathCommentary(0));
            Assert.Null(AudioManager.PlayLevelUpCommentary(0));
            GameProperties.SoundEffects = true;
            GameProperties.AvaCommentary = true;
        }
    }
}

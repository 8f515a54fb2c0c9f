/*
 * Xunit tests run the game through GameRun.Play and assert that it returns true: one waits for the
 * first menu to reach controller selection, the other checks how AudioManager cues behave with
 * options on and off.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Xunit;

namespace firefly.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameStartsAndWaitsAtPressA()
        {
            Assert.True(GameRun.Play(new object[] { GameRun.Until(() => FirstLoadMenuScreen.state == GameState.SelectController) }));
        }

        [Fact]
        public void CuesPlayThroughXactOnlyWhileTheirOptionIsOn()
        {
            IEnumerable<object> Script()
            {
                // The script yields null once to GameRun.Play before any assertion runs.
                yield return null;
                Assert.True(AudioManager.PlaySoundEffect(SoundEffectType.MenuMove).IsPlaying);
                Assert.True(AudioManager.PlayDeathCommentary(7).IsPlaying);
                Assert.True(AudioManager.PlayLevelUpCommentary(6).IsPlaying);
                Cue music = AudioManager.PlayMusic("Level_4");
                Assert.True(music.IsPlaying);
                AudioManager.StopMusic();
                Assert.True(music.IsStopped);

                // Turning these options off before the Null checks is what makes those checks
                // pass, so this order must stay.
                GameProperties.SoundEffects = false;
                GameProperties.AvaCommentary = false;
                Assert.Null(AudioManager.PlaySoundEffect(SoundEffectType.CashInDrone));
                Assert.Null(AudioManager.PlayDeathCommentary(0));
                Assert.Null(AudioManager.PlayLevelUpCommentary(0));
            }
            Assert.True(GameRun.Play(Script()));
        }
    }
}

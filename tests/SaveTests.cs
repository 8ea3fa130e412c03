/*
 * Round-trips the save files: values set in memory are saved, overwritten and loaded back. A Load
 * with no files writes the defaults, also under a culture that writes decimal commas.
 */
using System.Globalization;
using System.IO;
using Xunit;

public class SaveTests : GameTest
{
	[Fact]
	public void SaveThenLoadGivesEveryHeroineAndTheVolumesBack()
	{
		ReimuSaveData.setData(2, 1200, 4, 2, 5000);
		MarisaSaveData.setData(3, 2200, 5, 3, 6000);
		YoumuSaveData.setData(4, 3200, 6, 4, 7000);
		SakuyaSaveData.setData(5, 4200, 7, 5, 8000);
		YoumuSaveData.setDataEx(3, 900, 2, 0, 4000, 1);
		CommonParameter.setData(0.7f, 0.3f);
		SaveAndLoad.Save();
		SaveAndLoad.SaveEx();

		// Overwriting every field before the Load makes each assertion below come from the files.
		ReimuSaveData.setData(1, 0, 3, 1, 0);
		MarisaSaveData.setData(1, 0, 3, 1, 0);
		YoumuSaveData.setData(1, 0, 3, 1, 0);
		SakuyaSaveData.setData(1, 0, 3, 1, 0);
		YoumuSaveData.setDataEx(1, 0, 3, 1, 0, 0);
		CommonParameter.setData(0.1f, 0.4f);
		SaveAndLoad.Load();

		Assert.Equal(new[] { 2, 1200, 4, 2, 5000 }, new[] { ReimuSaveData.getArea(), ReimuSaveData.getScore(), ReimuSaveData.getLife(), ReimuSaveData.getBomb(), ReimuSaveData.getHighscore() });
		Assert.Equal(new[] { 3, 2200, 5, 3, 6000 }, new[] { MarisaSaveData.getArea(), MarisaSaveData.getScore(), MarisaSaveData.getLife(), MarisaSaveData.getBomb(), MarisaSaveData.getHighscore() });
		Assert.Equal(new[] { 4, 3200, 6, 4, 7000 }, new[] { YoumuSaveData.getArea(), YoumuSaveData.getScore(), YoumuSaveData.getLife(), YoumuSaveData.getBomb(), YoumuSaveData.getHighscore() });
		Assert.Equal(new[] { 5, 4200, 7, 5, 8000 }, new[] { SakuyaSaveData.getArea(), SakuyaSaveData.getScore(), SakuyaSaveData.getLife(), SakuyaSaveData.getBomb(), SakuyaSaveData.getHighscore() });
		Assert.Equal(new[] { 3, 900, 2, 0, 4000 }, new[] { YoumuSaveData.getAreaEx(), YoumuSaveData.getScoreEx(), YoumuSaveData.getLifeEx(), YoumuSaveData.getBombEx(), YoumuSaveData.getHighscoreEx() });
		Assert.True(YoumuSaveData.getContinueEx());
		Assert.Equal(0.7f, CommonParameter.bgmVolume);
		Assert.Equal(0.3f, CommonParameter.seVolume);
	}

	[Fact]
	public void LoadWithNoFilesWritesBothWithTheDefaults()
	{
		ReimuSaveData.setData(4, 100, 1, 0, 900);
		SaveAndLoad.Load();

		// In the empty working folder, Load writes two files and puts the defaults into Reimu's
		// record over the values set before.
		Assert.Equal(2, Directory.GetFiles(".").Length);
		Assert.Equal(new[] { 1, 0, 3, 1, 0 }, new[] { ReimuSaveData.getArea(), ReimuSaveData.getScore(), ReimuSaveData.getLife(), ReimuSaveData.getBomb(), ReimuSaveData.getHighscore() });
		// The second Load reads the files just written, so the area goes back to 1 again.
		ReimuSaveData.setData(4, 100, 1, 0, 900);
		SaveAndLoad.Load();
		Assert.Equal(1, ReimuSaveData.getArea());
	}

	[Fact]
	public void OnASystemThatWritesDecimalCommasTheDefaultVolumesStayTheSame()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German formatting writes 0.1 as 0,1, yet the defaults must still load as 0.1 and 0.4.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			SaveAndLoad.Load();
			Assert.Equal(0.1f, CommonParameter.bgmVolume);
			Assert.Equal(0.4f, CommonParameter.seVolume);
		}
		finally
		{
			// Restored so later tests on this thread do not run under the German culture.
			CultureInfo.CurrentCulture = culture;
		}
	}
}

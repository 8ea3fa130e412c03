/*
 * Keeps each character's progress, high scores and the two sound volumes in two Rijndael-encrypted
 * text files, and loads them back into static state on the character save-data classes and
 * CommonParameter. Save and SaveEx gather text from those classes, Encrypter turns it into bytes
 * and WriteData replaces the file. Load reverses this with ReadData and Decrypter, then parses the
 * text line by line, handing out fields by their position. When a file is missing, Load first sets
 * defaults in memory and saves them, so a later Load finds both files. The init methods reset part
 * or all of that state and write it back at once, so memory and disk match afterwards.
 */
using UnityEngine;
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// All members are static, so no instance state is kept here; the data lives in the static classes
/// this code reads from and writes to.
/// </summary>
public class SaveAndLoad : MonoBehaviour {


	//保存用ファイル名とパス
	public const string REIMU = "reimu";
	/// <summary>
	/// A character name and a field suffix below join into a line prefix, for example REIMU + _AREA
	/// gives "reimu_area="; Load picks a field by StartsWith on that prefix and takes the text
	/// after the '=' as its value.
	/// </summary>
	public const string MARISA = "marisa";
	public const string YOUMU = "youmu";
	public const string SAKUYA = "sakuya";
	public const string _AREA = "_area=";
	/// <summary>
	/// _SCORE and _HIGHSCORE don't clash under StartsWith, because "reimu_score=" is not a prefix
	/// of "reimu_highscore=".
	/// </summary>
	public const string _SCORE = "_score=";
	public const string _LIFE = "_life=";
	public const string _BOMB = "_bomb=";
	public const string _HIGHSCORE = "_highscore=";
	/// <summary>
	/// _ISCONTINUE lines are recognised only while parsing the Ex file; the main-file parser has no
	/// branch for them.
	/// </summary>
	public const string _ISCONTINUE= "_iscontinue=";
	/// <summary>
	/// The volume keys carry no character name, and Load reads them only from the main file, the
	/// one whose text Save builds with CommonParameter's part.
	/// </summary>
	public const string BGM_VOLUME = "bgmvolume=";
	public const string SE_VOLUME = "sevolume=";
	//初期化用パラメータ
	public const int DEF_AREA = 1;
	/// <summary>
	/// Load uses these defaults when it creates a missing file, and so does initAllSaveData; the
	/// per-character init methods use all of them except DEF_HIGH_SCORE.
	/// </summary>
	public const int DEF_SCORE = 0;
	public const int DEF_LIFE = 3;
	public const int DEF_BOMB = 1;
	public const int DEF_ISCONTINUE = 0;
	public const int DEF_HIGH_SCORE = 0;
	/// <summary>
	/// The volume defaults are stored as strings, and every use turns them into floats with the
	/// invariant culture.
	/// </summary>
	private const string DEF_BGM_VOLUME = "0.1";
	private const string DEF_SE_VOLUME = "0.4";
	//暗号用パラメータ
	private const string RijndaelIV  = "ABFKSFEOOEIOEVEC";
	/// <summary>
	/// Encrypter and Decrypter both build the cipher from these two strings as UTF-8 bytes, so the
	/// IV must encode to 16 bytes and the key to 16, 24 or 32 bytes, or the property setters throw;
	/// changing either means files already on disk no longer decrypt to their stored text.
	/// </summary>
	private const string RijndaelKey = "PLACEHOLDER_KEY!";
	
	//セーブデータの区切り文字
	private const int SAVE_DATA_SEPARATOR = 5;
	/// <summary>
	/// These are lines per character: a main-file block has five fields and an Ex block has six,
	/// the extra one being the continue flag. Load commits the buffered fields at each multiple,
	/// which is indexes 5, 10, 15 and 20 in the main file and 6, 12, 18 and 24 in the Ex file.
	/// </summary>
	private const int SAVE_DATA_SEPARATOR_EX = 6;
	//セーブデータのパス
	private const string SAVE_FILE       = "TouhouPang_Data\\save.dat";		//非EXは従来のsave.datのまま
	/// <summary>
	/// Both paths are relative, so File.Exists and FileStream resolve them against the process's
	/// current directory.
	/// </summary>
	private const string SAVE_FILE_EX    = "TouhouPang_Data\\saveex.dat";


	/**
	 * 各キャラクタの進捗状況を保存する。
	 */
	public static void Save(){
		//キャラクタクラス群から、セーブすべきデータをスキャンします。
		string strWriteData = ReimuSaveData.getSaveData();
		// Load hands out fields by their position in the file, so the order of these calls decides
		// which character gets each block; reordering them would give one character's values to
		// another.
		strWriteData += MarisaSaveData.getSaveData();
		strWriteData += YoumuSaveData.getSaveData();
		strWriteData += SakuyaSaveData.getSaveData();
		strWriteData += CommonParameter.getSaveData();
		//標準のファイルに暗号化して書き込みます。
		WriteData(strWriteData,SAVE_FILE);
	}

	/// <summary>
	/// Only the four characters' Ex text goes into the Ex file, with no volumes, so a volume change
	/// has to be written with Save.
	/// </summary>
	public static void SaveEx(){
		//キャラクタクラス群から、セーブすべきデータをスキャンします。
		string strWriteData = ReimuSaveData.getSaveDataEx();
		strWriteData += MarisaSaveData.getSaveDataEx();
		strWriteData += YoumuSaveData.getSaveDataEx();
		strWriteData += SakuyaSaveData.getSaveDataEx();
		//標準のファイルに暗号化して書き込みます。
		WriteData(strWriteData,SAVE_FILE_EX);
	}

	/**
	 * 各キャラクタの進捗状況を読み込む。
	 */
	public static void Load(){
		string strReadData = string.Empty;		//標準のセーブデータ
		string strReadDataEx = string.Empty;	//追加キャラのセーブデータ
		// Example: with only the Ex file present, the second test matches and fileState becomes 2;
		// it stays 0 only when no test matches.
		int fileState = 0;
		if( File.Exists( SAVE_FILE) && !File.Exists( SAVE_FILE_EX) ){
			fileState = 1;
		}else if(!File.Exists( SAVE_FILE) && File.Exists( SAVE_FILE_EX)) {
			fileState = 2;
		}else if(!File.Exists( SAVE_FILE) && !File.Exists( SAVE_FILE_EX)) {
			fileState = 3;
		}
		// fileState 0 means both files exist, 1 means only the main file, 2 means only the Ex file,
		// and 3 means neither. Each missing file is first filled with default values in memory and
		// then written, so the next Load finds both files.
		switch(fileState){
		case 0:
			// Both files are decrypted before any parsing, so in this state a read or decryption
			// failure throws before any in-memory value has changed.
			byte[] readbyte = ReadData(SAVE_FILE);
			strReadData = Decrypter(readbyte);
			readbyte = ReadData(SAVE_FILE_EX);
			strReadDataEx = Decrypter(readbyte);
			break;
		case 1:
			// readbyte is declared in case 0, but all switch sections share one scope, so the
			// later cases assign to it without declaring it again.
			readbyte = ReadData(SAVE_FILE);
			strReadData = Decrypter(readbyte);
			// The main text is already decrypted before SaveEx runs, and SaveEx writes only the Ex
			// file, so the main file's contents are not affected.
			ReimuSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
			MarisaSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
			YoumuSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
			SakuyaSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
			// Creates the Ex file from the defaults just set; the Ex state keeps those defaults,
			// because the parse below handles only the main text in state 1.
			SaveEx();
			break;
		case 2:
			// The main-file state gets defaults in memory and Save creates the main file from
			// them; only after that is the existing Ex file read, and its text is parsed over the
			// Ex state below.
			ReimuSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
			MarisaSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
			YoumuSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
			SakuyaSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
			// DEF_BGM_VOLUME and DEF_SE_VOLUME are written with a decimal point, so they are parsed
			// with the invariant culture whatever the system's decimal separator.
			CommonParameter.setData(float.Parse(DEF_BGM_VOLUME, CultureInfo.InvariantCulture), float.Parse(DEF_SE_VOLUME, CultureInfo.InvariantCulture));
			Save();
			readbyte = ReadData(SAVE_FILE_EX);
			strReadDataEx = Decrypter(readbyte);
			break;
		case 3:
			// With neither file present, each set of defaults is saved right after it is set,
			// creating both files, and nothing is parsed afterwards.
			ReimuSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
			MarisaSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
			YoumuSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
			SakuyaSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
			CommonParameter.setData(float.Parse(DEF_BGM_VOLUME, CultureInfo.InvariantCulture), float.Parse(DEF_SE_VOLUME, CultureInfo.InvariantCulture));
			Save();
			ReimuSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
			MarisaSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
			YoumuSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
			SakuyaSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
			SaveEx();
			break;
		}
		//ロードデータ解析用文字列
		string	area = string.Empty;
		string 	score = string.Empty;
		string 	life = string.Empty;
		string 	bomb = string.Empty;
		string 	highscore = string.Empty;
		string 	iscontinue = string.Empty;
		// Splitting on '=' puts the key at index 0 and the value at index 1; a value that itself
		// held '=' would be cut off at it.
		char c = '=';
		// The second switch parses whatever text was read; state 3 has no case because every value
		// already holds the defaults that were just saved.
		switch(fileState){
		case 0:
			// Buffers start empty for each parse; if a buffer is still empty at a commit index,
			// int.Parse throws FormatException and Load ends with the characters committed so far
			// already updated.
			area = string.Empty;
			score = string.Empty;
			life = string.Empty;
			bomb = string.Empty;
			highscore = string.Empty;
			// Environment.NewLine[0] is '\r' where the newline is "\r\n" and '\n' where it is
			// "\n"; the loop below strips whatever newline characters remain, so each piece starts
			// with its key.
			string[] strList = strReadData.Split(Environment.NewLine[0]);
			//以下、読み込んだデータを分解・反映します。
			for(int i = 0;i < strList.Length;i++){
				strList[i] = strList[i].Replace("\r",string.Empty).Replace("\n",string.Empty);
			}
			// With fewer than 17 pieces the loop never reaches index 20, so Sakuya's values are
			// never committed from the file; setting defaults first leaves Sakuya in a known
			// state.
			if(strList.Length < 17){	//4人目のデータがない場合、4人目を生成しておく
				SakuyaSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
				area = string.Empty;
				score = string.Empty;
				life = string.Empty;
				bomb = string.Empty;
				highscore = string.Empty;
			}
			for(int i = 0;i < strList.Length;i++){	
				
				// A commit fires before line i is parsed, so line i is the first line of the next
				// block. Example: pieces 0 to 4 fill the buffers, at index 5 they go to
				// ReimuSaveData and are cleared, and piece 5 then starts filling the buffers for
				// the next character.
				if( i == SAVE_DATA_SEPARATOR){					   			//1人目のキャライベント終了時、値を反映後セーブデータをクリア
					ReimuSaveData.setData(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR*2 ){								//2人目のキャライベント終了時、値を反映後セーブデータをクリア
					MarisaSaveData.setData(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR*3 ){								//3人目のキャライベント終了時、値を反映後セーブデータをクリア
					YoumuSaveData.setData(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR*4 ){								//4人目のキャライベント終了時、値を反映後セーブデータをクリア
					SakuyaSaveData.setData(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
				}
				// Every character's prefix writes into the same shared buffers, so the character
				// that gets a value is decided by the next commit index, not by the name in its
				// key. Lines that match no prefix, including empty ones, are skipped but still
				// count toward the index.
				string tempLine = strList[i];
				if(tempLine.StartsWith(REIMU + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(BGM_VOLUME)){
					// Volumes skip the buffers and go straight to CommonParameter, so their lines
					// can sit anywhere, though they still count toward the commit indexes.
					CommonParameter.bgmVolume = float.Parse(tempLine.Split(c)[1]);
				}else if(tempLine.StartsWith(SE_VOLUME)){
					CommonParameter.seVolume = float.Parse(tempLine.Split(c)[1]);
				}
			}	
			// Clearing here stops values gathered from the main file after its last commit from
			// carrying over into the Ex parse.
			area = string.Empty;
			score = string.Empty;
			life = string.Empty;
			bomb = string.Empty;
			highscore = string.Empty;
			iscontinue = string.Empty;
			// The Ex text is parsed the same way but in six-line blocks that include the continue
			// flag; Sakuya's Ex values are committed only if index 24 is reached.
			strList = strReadDataEx.Split(Environment.NewLine[0]);
			//以下、読み込んだデータを分解・反映します。
			for(int i = 0;i < strList.Length;i++){
				strList[i] = strList[i].Replace("\r",string.Empty).Replace("\n",string.Empty);
			}
			
			for(int i = 0;i < strList.Length;i++){	
				
				if( i == SAVE_DATA_SEPARATOR_EX){					   			//1人目のキャライベント終了時、値を反映後セーブデータをクリア
					// Example: pieces 0 to 5 hold Reimu's six fields and are committed here at
					// index 6; Marisa follows at 12, Youmu at 18 and Sakuya at 24.
					ReimuSaveData.setDataEx(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore),int.Parse(iscontinue));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
					iscontinue = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR_EX*2 ){								//2人目のキャライベント終了時、値を反映後セーブデータをクリア
					MarisaSaveData.setDataEx(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore),int.Parse(iscontinue));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
					iscontinue = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR_EX*3 ){								//3人目のキャライベント終了時、値を反映後セーブデータをクリア
					YoumuSaveData.setDataEx(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore),int.Parse(iscontinue));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
					iscontinue = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR_EX*4 ){								//4人目のキャライベント終了時、値を反映後セーブデータをクリア
					SakuyaSaveData.setDataEx(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore),int.Parse(iscontinue));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
					iscontinue = string.Empty;
				}
				string tempLine = strList[i];
				if(tempLine.StartsWith(REIMU + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _ISCONTINUE)){
					iscontinue = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _ISCONTINUE)){
					iscontinue = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _ISCONTINUE)){
					iscontinue = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _ISCONTINUE)){
					iscontinue = tempLine.Split(c)[1];
				}
			}	
			break;
		// This is the same main-file parse as in state 0, and the Ex state keeps the defaults that
		// were set and saved above.
		case 1:			
			area = string.Empty;
			score = string.Empty;
			life = string.Empty;
			bomb = string.Empty;
			highscore = string.Empty;
			strList = strReadData.Split(Environment.NewLine[0]);
			//以下、読み込んだデータを分解・反映します。
			for(int i = 0;i < strList.Length;i++){
				strList[i] = strList[i].Replace("\r",string.Empty).Replace("\n",string.Empty);
			}
			// As in state 0, Sakuya gets defaults when the main text splits into fewer than 17
			// pieces.
			if(strList.Length < 17){	//4人目のデータがない場合、4人目を生成しておく
				SakuyaSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
				area = string.Empty;
				score = string.Empty;
				life = string.Empty;
				bomb = string.Empty;
				highscore = string.Empty;
			}
			for(int i = 0;i < strList.Length;i++){	
				
				if( i == SAVE_DATA_SEPARATOR){					   			//1人目のキャライベント終了時、値を反映後セーブデータをクリア
					ReimuSaveData.setData(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR*2 ){								//2人目のキャライベント終了時、値を反映後セーブデータをクリア
					MarisaSaveData.setData(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR*3 ){								//3人目のキャライベント終了時、値を反映後セーブデータをクリア
					YoumuSaveData.setData(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR*4 ){								//4人目のキャライベント終了時、値を反映後セーブデータをクリア
					SakuyaSaveData.setData(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
				}
				string tempLine = strList[i];
				if(tempLine.StartsWith(REIMU + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(BGM_VOLUME)){
					// Volumes are read from the file only in states 0 and 1; in states 2 and 3
					// they keep the defaults set before Save.
					CommonParameter.bgmVolume = float.Parse(tempLine.Split(c)[1]);
				}else if(tempLine.StartsWith(SE_VOLUME)){
					CommonParameter.seVolume = float.Parse(tempLine.Split(c)[1]);
				}
			}	
			break;
		// The main-file state already holds the defaults saved above, so only the Ex text, read
		// after that Save, is parsed here.
		case 2:
			area = string.Empty;
			score = string.Empty;
			life = string.Empty;
			bomb = string.Empty;
			highscore = string.Empty;
			iscontinue = string.Empty;
			strList = strReadDataEx.Split(Environment.NewLine[0]);
			//以下、読み込んだデータを分解・反映します。
			for(int i = 0;i < strList.Length;i++){
				strList[i] = strList[i].Replace("\r",string.Empty).Replace("\n",string.Empty);
			}
			
			for(int i = 0;i < strList.Length;i++){	
				
				if( i == SAVE_DATA_SEPARATOR_EX){					   			//1人目のキャライベント終了時、値を反映後セーブデータをクリア
					ReimuSaveData.setDataEx(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore),int.Parse(iscontinue));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
					iscontinue = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR_EX*2 ){								//2人目のキャライベント終了時、値を反映後セーブデータをクリア
					MarisaSaveData.setDataEx(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore),int.Parse(iscontinue));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
					iscontinue = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR_EX*3 ){								//3人目のキャライベント終了時、値を反映後セーブデータをクリア
					YoumuSaveData.setDataEx(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore),int.Parse(iscontinue));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
					iscontinue = string.Empty;
				}else if( i == SAVE_DATA_SEPARATOR_EX*4 ){								//4人目のキャライベント終了時、値を反映後セーブデータをクリア
					SakuyaSaveData.setDataEx(int.Parse(area),int.Parse(score),int.Parse(life),int.Parse(bomb),int.Parse(highscore),int.Parse(iscontinue));
					area = string.Empty;
					score = string.Empty;
					life = string.Empty;
					bomb = string.Empty;
					highscore = string.Empty;
					iscontinue = string.Empty;
				}
				string tempLine = strList[i];
				if(tempLine.StartsWith(REIMU + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(REIMU + _ISCONTINUE)){
					iscontinue = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(MARISA + _ISCONTINUE)){
					iscontinue = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(YOUMU + _ISCONTINUE)){
					iscontinue = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _AREA)){
					area = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _SCORE)){
					score = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _LIFE)){
					life = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _BOMB)){
					bomb = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _HIGHSCORE)){
					highscore = tempLine.Split(c)[1];
				}else if(tempLine.StartsWith(SAKUYA + _ISCONTINUE)){
					iscontinue = tempLine.Split(c)[1];
				}
			}	
			break;	
		}
	}

	/**
	 * 暗号化して書き出すメソッド
	 */
	private static void WriteData (string inputText, string filename){
		// The text is encrypted before the byte overload writes it, so the file holds only
		// ciphertext.
		WriteData(Encrypter(inputText), filename);
	}

	private static void WriteData (byte [] inputByteSet, string filename){
		// FileMode.Create makes a new file or truncates an existing one, so each save replaces the
		// whole file instead of appending to it.
		using(FileStream stream = new FileStream (filename, FileMode.Create, FileAccess.Write)){	
			// The using block disposes the stream even if Write throws; the explicit Close runs
			// only when Write succeeds.
			stream.Write (inputByteSet, 0, inputByteSet.Length);
			stream.Close ();
		}
	}

	/**
	 * 暗号化して書き出されたファイルの中身をStringに入れるメソッド
	 */
	private static byte[] ReadData(string filename){
		// The whole file goes into an array sized from stream.Length, filled by one Read call; a
		// missing file makes FileStream throw FileNotFoundException, which is why Load checks
		// File.Exists first.
		byte[] readTextByte = new byte[1];
		using(FileStream stream = new FileStream (filename, FileMode.Open, FileAccess.Read)){
			readTextByte = new byte[stream.Length];	
			stream.Read(readTextByte, 0, readTextByte.Length);
			stream.Close();
		}
		return readTextByte; 
	}

	
	private static byte[] Encrypter(string text){

		// RijndaelManaged keeps its defaults of a 128-bit block, CBC mode and PKCS7 padding, and
		// Decrypter builds an identical cipher, so the two stay symmetric.
		RijndaelManaged rijndael = new RijndaelManaged();
		rijndael.IV  = Encoding.UTF8.GetBytes(RijndaelIV);
		rijndael.Key = Encoding.UTF8.GetBytes(RijndaelKey);
		// The text is UTF-8 encoded before encryption and Decrypter decodes UTF-8 afterwards, so
		// both sides must agree on the encoding as well as on the key and IV.
		byte[] strBytes = Encoding.UTF8.GetBytes(text);
		byte[] encryptedData = new byte[1];
		using(ICryptoTransform encryptor = rijndael.CreateEncryptor()){							
			// TransformFinalBlock encrypts the whole buffer in one call and always adds padding,
			// so the output is the next multiple of 16 above the input length; 40 bytes of text
			// become 48, and 48 become 64.
			encryptedData = encryptor.TransformFinalBlock (strBytes, 0, strBytes.Length);		
		}
		return encryptedData;
	}

	private static string Decrypter(byte[] strBytes){

		RijndaelManaged rijndael = new RijndaelManaged();
		rijndael.IV  = Encoding.UTF8.GetBytes(RijndaelIV);
		rijndael.Key = Encoding.UTF8.GetBytes(RijndaelKey);
		byte[] decryptedData = new byte[1];
		using(ICryptoTransform decryptor = rijndael.CreateDecryptor()){						
			// TransformFinalBlock checks and strips the padding; input whose length is not a
			// multiple of 16, or whose padding is invalid after decryption, throws
			// CryptographicException, which Load passes on to its caller.
			decryptedData = decryptor.TransformFinalBlock (strBytes, 0, strBytes.Length);		
		}
		return Encoding.UTF8.GetString(decryptedData);
	}

	/// <summary>
	/// The main state, including the volumes, is reset and saved before the Ex state;
	/// CommonControl's parameters are reset and its continue setting is cleared only after both
	/// files have been written.
	/// </summary>
	public static void initAllSaveData(){
		ReimuSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
		MarisaSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
		YoumuSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
		SakuyaSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE);
		CommonParameter.setData(float.Parse(DEF_BGM_VOLUME, CultureInfo.InvariantCulture), float.Parse(DEF_SE_VOLUME, CultureInfo.InvariantCulture));
		Save();
		
		ReimuSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
		MarisaSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
		YoumuSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
		SakuyaSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, DEF_HIGH_SCORE, DEF_ISCONTINUE);
		SaveEx();
		
		CommonControl.paramInit();
		CommonControl.setContinue(false);
	}
	
	public static void initReimuSaveData(){
		// Unlike initAllSaveData, this passes -100 in the high-score slot instead of
		// DEF_HIGH_SCORE; how that value is handled is up to setData. Only the main file is
		// rewritten.
		ReimuSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, -100);
		Save();
		CommonControl.paramInit();
		CommonControl.setContinue(false);
	}
	public static void initReimuSaveDataEx(){
		// This is the Ex counterpart: the same arguments plus DEF_ISCONTINUE, written with SaveEx
		// only.
		ReimuSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, -100, DEF_ISCONTINUE);
		SaveEx();
		CommonControl.paramInit();
		CommonControl.setContinue(false);
	}
	
	/// <summary>
	/// The other characters follow the same pattern; each per-character reset rewrites the whole
	/// file from every character's current in-memory state, not just the one that was reset.
	/// </summary>
	public static void initMarisaSaveData(){
		MarisaSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, -100);
		Save();
		CommonControl.paramInit();
		CommonControl.setContinue(false);
	}
	public static void initMarisaSaveDataEx(){
		MarisaSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, -100, DEF_ISCONTINUE);
		SaveEx();
		CommonControl.paramInit();
		CommonControl.setContinue(false);
	}
	
	public static void initYoumuSaveData(){
		YoumuSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, -100);
		Save();
		CommonControl.paramInit();
		CommonControl.setContinue(false);
	}
	public static void initYoumuSaveDataEx(){
		YoumuSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, -100, DEF_ISCONTINUE);
		SaveEx();
		CommonControl.paramInit();
		CommonControl.setContinue(false);
	}
	
	public static void initSakuyaSaveData(){
		SakuyaSaveData.setData(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, -100);
		Save();
		CommonControl.paramInit();
		CommonControl.setContinue(false);
	}
	public static void initSakuyaSaveDataEx(){
		SakuyaSaveData.setDataEx(DEF_AREA, DEF_SCORE, DEF_LIFE, DEF_BOMB, -100, DEF_ISCONTINUE);
		SaveEx();
		CommonControl.paramInit();
		CommonControl.setContinue(false);
	}

	public static void initVolumeSaveData(){
		// Volumes are stored only in the main file, so Save, not SaveEx, is what writes them to
		// disk.
		CommonParameter.setData(float.Parse(DEF_BGM_VOLUME, CultureInfo.InvariantCulture), float.Parse(DEF_SE_VOLUME, CultureInfo.InvariantCulture));
		Save();
	}
	
	//ハイスコアのみの初期化。
	public static void initHighScoreData(){
		// Passes -100 for area, score, life and bomb and DEF_HIGH_SCORE for the high score,
		// leaving it to setData how -100 is treated, then rewrites only the main file.
		ReimuSaveData.setData(-100, -100, -100, -100, DEF_HIGH_SCORE);
		MarisaSaveData.setData(-100, -100, -100, -100, DEF_HIGH_SCORE);
		YoumuSaveData.setData(-100, -100, -100, -100, DEF_HIGH_SCORE);
		SakuyaSaveData.setData(-100, -100, -100, -100, DEF_HIGH_SCORE);
		Save();
	}
	
	/// <summary>
	/// The Ex version also passes -100 for the continue flag and rewrites only the Ex file, so the
	/// main file's high scores are untouched.
	/// </summary>
	public static void initHighScoreDataEx(){
		ReimuSaveData.setDataEx(-100, -100, -100, -100, DEF_HIGH_SCORE, -100);
		MarisaSaveData.setDataEx(-100, -100, -100, -100, DEF_HIGH_SCORE, -100);
		YoumuSaveData.setDataEx(-100, -100, -100, -100, DEF_HIGH_SCORE, -100);
		SakuyaSaveData.setDataEx(-100, -100, -100, -100, DEF_HIGH_SCORE, -100);
		SaveEx();
	}

}

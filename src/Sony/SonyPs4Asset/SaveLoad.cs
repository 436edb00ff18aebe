/*
 * A static front end that lazily creates one file-based SaveLoadController and forwards save, load
 * and delete requests to it. It also converts between game data and the stored file image. GetData
 * writes a version byte, an MD5 of the plain payload and the payload with every byte inverted. On
 * load it checks the hash and, for settings files whose version differs, rebuilds the array to the
 * current settings length. File names join a type prefix with the title index.
 */
using UnityEngine;
using System.IO;
using System.Security.Cryptography;

public class SaveLoad {
	private static SaveLoadController m_saveLoadController;
	public static bool bEnableSaving{
		get;
		set;
	}

	public enum eSaveFileType{
		SAVEFILE_GAME,
		SAVEFILE_SETTINGS,
		SAVEFILE_SUSPEND
	}

	static SaveLoad(){
	}

	public static void Create(){
		GetSaveLoadControllerInstance().Create();
	}

	/// <summary>
	/// Creating the controller also turns saving on, so bEnableSaving is true after the first use
	/// of any entry point.
	/// </summary>
	private static SaveLoadController GetSaveLoadControllerInstance(){

		if( m_saveLoadController == null ){
			m_saveLoadController = new SaveLoadController();
			bEnableSaving = true;
		}
		return m_saveLoadController;
	}
	public static void Initialize(){
		GetSaveLoadControllerInstance().Initialize();
	}

	public static void Terminate(){
		GetSaveLoadControllerInstance().Terminate();
	}

	public static void Update(){
		GetSaveLoadControllerInstance().Update ();
	}

	public static void Save(	string fileName, 
							SaveLoadControllerBase.GetSaveBufferFunc OnSave, 
							SaveLoadControllerBase.SetSaveFunc func = null){

		// When saving is disabled the request is dropped and neither callback runs.
		if (bEnableSaving) {
			GetSaveLoadControllerInstance ().Save (fileName, OnSave, func);
		}
	}

	public static void Load(string fileName, SaveLoadControllerBase.SetLoadBufferFunc func ) {
		GetSaveLoadControllerInstance ().Load (fileName,func);
	}

	public static void Delete(string fileName, SaveLoadControllerBase.SetDeleteFunc func = null){
		GetSaveLoadControllerInstance ().Delete (fileName,func);
	}

	public static bool IsWorking(){
		return GetSaveLoadControllerInstance().IsWorking ();
	}

	public static SaveLoadControllerBase.eErrorCode GetErrorCode(){
		return GetSaveLoadControllerInstance().m_errorCode;
	}

	/// <summary>
	/// Example: a 10-byte payload saved as settings becomes 27 bytes, which are version 3, then 16
	/// hash bytes, then the 10 inverted bytes; loading reverses this. A version mismatch only logs
	/// unless the type is settings.
	/// </summary>
	public static byte[] GetData(byte[] buffer, bool isSave, SaveLoad.eSaveFileType type){

		MD5CryptoServiceProvider provider = new MD5CryptoServiceProvider();

		int	position = 0;
		int	indivEnd = 0;
		byte		currentVersion = GetVersion (type);
		int			commonHeaderSize = 1;

		if (isSave) {
			
			byte [] md5 = provider.ComputeHash(buffer);
			byte [] fileImage = new byte[commonHeaderSize + md5.Length + buffer.Length];
			fileImage [position++] = currentVersion;
			for (int index = 0; index < md5.Length; index++) {
				fileImage [position++] = md5 [index];
			}
			for (int index = 0; index < buffer.Length; index++) {
				fileImage [position++] = (byte)(buffer [index] ^ 0xff);
			}
			return fileImage;
		}
		byte	targetVersion = buffer [position++];
		if (targetVersion != currentVersion) {
			UnityEngine.Debug.LogWarning ("save data version is not matched  file:" + targetVersion + " current:"  + currentVersion);
			if (targetVersion < currentVersion) {
				UnityEngine.Debug.Log("save data version is older than ROM version " + targetVersion + " " + currentVersion + " " + type.ToString());
			}else if(targetVersion > currentVersion) {
				UnityEngine.Debug.Log("save data version is newer than ROM version " + targetVersion + " " + currentVersion + " " + type.ToString());
			}
		}

		byte[] md5file = new byte[16];
		for (int index = 0; index < md5file.Length; index++) {
			md5file [index] = buffer [position++];
		}
		int indivCount = buffer.Length - md5file.Length - commonHeaderSize;
		byte[] data = new byte[indivCount];
		for (int index = 0; index < data.Length; index++) {
			data [index] = 0;
		}
		for (int index = 0; index < indivCount; index++) {
			data [index] = (byte)(buffer [position++] ^ 0xff);
		}

		// The hash is taken over the restored payload, as on the save side, so any changed byte
		// makes this return null.
		byte [] md5compute = provider.ComputeHash(data);
		for (int index = 0; index < md5file.Length; index++) {
			if (md5file [index] != md5compute [index]) {
				UnityEngine.Debug.Log ("savedata is not matched  file:" + md5file [index] + " compute:" + md5compute [index]);
				return null;
			}
		}
		// From version 1 to 3, data[0..15] goes to build[0..15], build[16] and build[17] stay
		// zero, and data[16..] fills from build[18] on. From 3 to 1, the first 18 bytes are copied
		// and then data[18] and data[19] are skipped. Any other version pair returns an all-zero
		// array after a warning.
		if (targetVersion != currentVersion && type == SaveLoad.eSaveFileType.SAVEFILE_SETTINGS) {

			int	moveUnit = 0;
			if (targetVersion == 1 && currentVersion == 3) {
				moveUnit = 2;
			} else if (targetVersion == 3 && currentVersion == 1) {
				moveUnit = -2;
			}

			int	currentDataMax = UserSettingsManager.GetParamAll().Length;
			byte[] build = new byte[currentDataMax];
			Debug.Log ("in GetData data.Length : " + data.Length + " currentData.Length : " + build.Length);
			int	index = 0;
			int index2 = 0; // data side 
			if ( targetVersion == 1 && currentVersion == 3){		
				while ( index2 < ( 18 -  moveUnit) ) 
				{
					build [index++] = data [index2++];
				}

				index += moveUnit;

				while (index < build.Length) {
					build [index++] = data [index2++];
				}
			}else if ( targetVersion == 3 && currentVersion == 1 ){
				while (index < 18) 
				{
					build [index++] = data [index2++];
				}
				index2 -= moveUnit;
				while (index2 < data.Length) {
					build [index++] = data [index2++];
				}
			}else{
				Debug.LogWarning ("data version");
			}

			return build;
		}

		return data;
	}

	/// <summary>
	/// With title index 1 this gives file01.bin; the settings and suspend names follow the same
	/// pattern with file1 and file2.
	/// </summary>
	public static string GetGameFileName(){
		return "file0" + Title.GetIndex ()+ ".bin";
	}

	public static string GetSettingsFileName(){
		return "file1" + Title.GetIndex () + ".bin";
	}

	public static string GetSuspendFileName(){
		return "file2" + Title.GetIndex () + ".bin";
	}

	/// <summary>
	/// An unknown type returns 0.
	/// </summary>
	private static byte GetVersion(eSaveFileType type) {
		byte	bVerionGame = 1;
		byte	bVerionSettings = 3;
		byte	bVerionSuspend = 1;
		switch (type) {
		case eSaveFileType.SAVEFILE_GAME:
			return bVerionGame;
		case eSaveFileType.SAVEFILE_SETTINGS:
			return bVerionSettings;
		case eSaveFileType.SAVEFILE_SUSPEND:
			return bVerionSuspend;
		}
		return 0;
	}

	public static bool IsSaving()
	{
		return (m_saveLoadController.m_currentProcess == SaveLoadControllerBase.ProcessMode.SAVE);
	}
}

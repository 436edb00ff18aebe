/*
 * Contract for saving, loading and deleting by file name, with each result handed to a
 * SaveLoadControllerBase delegate.
 */
using UnityEngine;

public interface ISaveLoadController
{
	bool IsWorking();
	void Update();

	void Save(string fileName, SaveLoadControllerBase.GetSaveBufferFunc getFunc, SaveLoadControllerBase.SetSaveFunc func);
	void Load(string fileName, SaveLoadControllerBase.SetLoadBufferFunc func);

	void Delete(string fileName, SaveLoadControllerBase.SetDeleteFunc func);
}

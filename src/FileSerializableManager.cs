/*
 * Reads and writes an ArrayList with BinaryFormatter, either as a file named filename under
 * Application.persistentDataPath or from a Resources TextAsset. Both loads store their result in
 * listOfData, which starts as an empty list, so callers can also read it after a load.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;

public class FileSerializableManager
{
	public   ArrayList listOfData;
	public string filename = "dados";

	
	public FileSerializableManager (string filename_)
	{

		filename = filename_;
		listOfData = new ArrayList();	

	}
	
	public void saveFile(ArrayList dataToSave)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath+"/"+filename);
		bf.Serialize(file, dataToSave);
		file.Close();
	
		Debug.Log("Saving... "+Application.persistentDataPath+"/" +filename
		         + ".bytes done!"+
		         " Size: "+dataToSave.Count);
	}


	public ArrayList loadFile()
	{
		string filePath = Application.persistentDataPath + "/"+ filename;
		// A missing file leaves listOfData unchanged, which is the constructor's empty list if
		// nothing was loaded before.
		if(File.Exists(filePath))
		{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Open(filePath, FileMode.Open);
			try
			{
				listOfData = (ArrayList)bf.Deserialize(file);
			}
			finally
			{
				file.Close();
			}
			return listOfData;
		}

		return listOfData;


	}

	public bool loadFileFromResourses(){

		// Resources.Load takes the asset path without its extension, so a filename of
		// "streets.bytes" becomes "streets".
		string fileName_ = filename.IndexOf(".bytes")>=0 ? filename.Substring(0,filename.IndexOf(".bytes")) : filename;
		TextAsset bindata = Resources.Load(fileName_) as TextAsset;
		
		if (bindata != null && bindata.bytes.Length>0) {
			
			
			MemoryStream stream = new MemoryStream (bindata.bytes);
			
			
			BinaryFormatter binFormatter = new BinaryFormatter();
			
			
			listOfData = (ArrayList)binFormatter.Deserialize (stream);
			
			
			stream.Close ();

			// This is true only when the asset held at least one element.
			if(listOfData.Count>0)
				return true;
				
			else
				return false;


		} else {
			return false;
		}
	}

}

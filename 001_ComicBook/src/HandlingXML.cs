using System.Xml;
using System;
using System.Collections;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads values from XML files by XPath or as a flat list of text nodes.
/// </summary>
public class HandlingXML {
	
	
	
	public static string ReadFromXML(string filePath, string xmlPath, int nodeIndex){
        // Backslashes become forward slashes so the path works as a file URI.
        filePath = filePath.Replace("\\", "/");
        string filepath = "file:///" + filePath;

		XmlDocument doc = new XmlDocument();
		// A null resolver stops the document from fetching external resources.
		doc.XmlResolver = null;
        // On macOS and Linux, where the path starts with "/", the plain path is loaded instead of the file URI.
        if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
        {
            filepath = filePath;
        }
        doc.Load(filepath);

		
		XmlNodeList nodeList = doc.SelectNodes(xmlPath);
		// Throws if fewer than nodeIndex plus one nodes match.
		return nodeList[nodeIndex].InnerText;
	}

	public static ArrayList ReadFromXML(string filePath, string xmlPath){
        filePath = filePath.Replace("\\", "/");
        string filepath = "file:///" + filePath;

		ArrayList arrList = new ArrayList();

		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(filepath);
		
		XmlNodeList nodeList = doc.SelectNodes(xmlPath);
		foreach (XmlNode node in nodeList){
			arrList.Add(node.InnerText);
		}

		return arrList;
	}

	public static ArrayList propArrayPlayer = new ArrayList();
	public static ArrayList valueArrayPlayer = new ArrayList();
    private static string nameFolder = string.Empty;

	/// <summary>
	/// Returns every text node in document order, or null if reading fails.
	/// </summary>
	public static ArrayList ReadFromXML(string path){
        path = path.Replace("\\", "/");
        string filepath = "file:///" + path;
		
		ArrayList arrList = new ArrayList();
		
		XmlTextReader reader = new XmlTextReader(filepath);
		reader.XmlResolver = null;
			try{
			//This loop will run until there are no more nodes to read
			while (reader.Read()) {
				//Read the node type into a variable to reduce disk access later
				XmlNodeType nType = reader.NodeType;	
					//Check if the node type is a text
				if (nType == XmlNodeType.Text) {
					arrList.Add(reader.Value);
				}
			}
			//Close when done, releases the file for the next user
			reader.Close();
			
			return arrList;
		} catch (Exception e) {
			Debug.Log("ERROR: " + e.Message);
			reader.Close();
			
			return null;
		}
	}

    /// <summary>
    /// Looks for the first free name from player1.xml to player10.xml; returns an empty string when
    /// all ten exist.
    /// </summary>
    private static string SetFileName()
    {
        String tempStrAvail = string.Empty;
        for ( int i = 1; i <= 10; i++ )
        {

            if ( !File.Exists(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + @"/IxreTor/" + nameFolder + "/player" + i + ".xml") )
            {
                tempStrAvail = @"player" + i + ".xml";
                break;
            }
        }
        return tempStrAvail;
    }
}

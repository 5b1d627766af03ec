/*
 * Keeps a list of named, typed values (flags) for one save slot and stores them as a
 * DES-encrypted, Base64-encoded XML file named after the slot in a folder under the user's
 * Documents directory. Callers add flags with addFlag, change them with setFlag and read them with
 * the typed getValueAs methods, and all of these go through the linear name search in getFlag or
 * getFlagIndex. write turns every flag into XML, encrypts the text and replaces the file.
 * Constructing with isNew false runs the reverse path: it decrypts, parses and appends flags. The
 * one shared byte array serves as both DES key and IV in both directions.
 */
using UnityEngine;
using System.Collections;
using System.Text;
using System;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Security.Cryptography;

public class SaveFile 
{
    /// <summary>
    /// When true, write logs each overwrite and each finished save through Debuger.Log.
    /// </summary>
    bool debug = false;
	/// <summary>
	/// A tagged value in which type says which field carries the data: x/y/z for vector, swich for
	/// boolean, val for number, text for text; the other fields keep their constructor defaults.
	/// Because Flag is a struct, a value taken out of the ArrayList is a copy, which is why setFlag
	/// replaces the list entry instead of editing it.
	/// </summary>
	public struct Flag
	{
        public string flagName;
        public FlagType type;
        public float x;
        public float y;
        public float z;
        public bool swich;
        public float val;
        public string text;

        public Flag(string _flagName, FlagType _type)
        {
            flagName = _flagName;
            type = _type;
            x = 0;
            y = 0;
            z = 0;
            swich = false;
            val = 0;
            text = "";
        }
	}

    /// <summary>
    /// These numbers are what write stores in &lt;type&gt; and what loadFromFile casts back, so
    /// renumbering them would make existing saves load with the wrong types.
    /// </summary>
    public enum FlagType
    {
        boolean = 1,
        vector = 2,
        number = 3,
        text = 4
    }

    string _name;
    /// <summary>
    /// Used as both key and IV by Encrypt and Decrypt; DES needs exactly 8 bytes, and these 8 ASCII
    /// characters give that. Changing it makes every existing save undecryptable.
    /// </summary>
    byte[] bytes = System.Text.Encoding.ASCII.GetBytes("8*A.>;#&");
    /// <summary>
    /// Folder name under Documents that holds the .sav files; the three-argument constructor
    /// replaces it.
    /// </summary>
    public string softName = "EDU Discovering the Time Machine";

    /// <summary>
    /// Boxed Flag values in insertion order; write emits them in this order, and setFlag moves a
    /// changed flag to the end.
    /// </summary>
    ArrayList flags = new ArrayList();

    /// <summary>
    /// With isNew false the file for name is loaded at once, and a missing or unreadable file
    /// throws out of the constructor; with isNew true the list starts empty and nothing touches the
    /// disk until write.
    /// </summary>
    public SaveFile(string name, bool isNew)
    {
        if (!isNew)
        {
            loadFromFile(name);
        }

        _name = name;
    }

    public SaveFile(string name,string dirName ,bool isNew)
    {
        // softName must be set before loadFromFile runs, because the load path is built from it.
        softName = dirName;

        if (!isNew)
        {
            loadFromFile(name);
        }

        _name = name;
    }

    public string name
    {
        get { return _name; }
    }

    /// <summary>
    /// No existing-name check is made by any addFlag overload, so adding the same name twice
    /// creates duplicates and lookups only ever see the first.
    /// </summary>
    public void addFlag(string name, Vector3 val)
    {
        Flag newFlag = new Flag(name, FlagType.vector);
        newFlag.x = val.x;
        newFlag.y = val.y;
        newFlag.z = val.z;
        flags.Add(newFlag);
    }

    public void addFlag(string name, float val)
    {
        Flag newFlag = new Flag(name, FlagType.number);
        newFlag.val = val;
        flags.Add(newFlag);
    }

    public void addFlag(string name, bool val)
    {
        Flag newFlag = new Flag(name, FlagType.boolean);
        newFlag.swich = val;
        flags.Add(newFlag);
    }

    public void addFlag(string name, string text)
    {
        Flag newFlag = new Flag(name, FlagType.text);
        newFlag.text = text;
        flags.Add(newFlag);
    }

    public void write()
    {
        // Builds the XML by string concatenation with CRLF line ends; each flag becomes a <flag>
        // holding <name>, a numeric <type> and a <value>.
        string saveText = "<data>" + "\r\n";

        for (int i = 0; i < flags.Count; i++)
        {
            Flag tempFlag = (Flag)flags[i];

            saveText += "    <flag>" + "\r\n";
            // Escape turns XML-special characters into entities so a name such as a<b survives;
            // the XPath Value read on load returns the original text.
            saveText += "        <name>" + System.Security.SecurityElement.Escape(tempFlag.flagName) +"</name>" + "\r\n";
            saveText += "        <type>" + (int)tempFlag.type + "</type>" + "\r\n";
            
            switch (tempFlag.type)
            {
                case FlagType.boolean:
                    // bool.ToString gives "True" or "False", and loadFromFile tests for the exact
                    // text "True".
                    saveText += "        <value>" + tempFlag.swich.ToString() + "</value>" + "\r\n";
                    break;

                case FlagType.number:
                    saveText += "        <value>" + tempFlag.val.ToString() + "</value>" + "\r\n";
                    break;

                case FlagType.vector:
                    // Vector values nest <x>, <y> and <z> inside <value>; the vector case in
                    // loadFromFile reads those children instead of the value text.
                    saveText += "        <value>"+"<x>"+tempFlag.x+"</x>"+"<y>"+tempFlag.y+"</y>"+"<z>"+tempFlag.z+"</z>" + "</value>" + "\r\n";
                    break;

                case FlagType.text:
                    saveText += "        <value>" + System.Security.SecurityElement.Escape(tempFlag.text) + "</value>" + "\r\n";
                    break;
            }

            saveText +="    </flag>" +"\r\n";
        }
        saveText += "</data>";

        // Encrypt the string
        saveText = Encrypt(saveText);

        // An existing file is deleted before writing; if the folder is missing it is created so
        // the StreamWriter below can create the file.
        if (Directory.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + softName))
        {
            if (File.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + softName + "/" + name + ".sav"))
            {
                File.Delete(Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + softName + "/" + name + ".sav");

                if(debug)
                    Debuger.Log("Old save file was overwritten(" + name + ").");
            }
        }
        else
        {
            Directory.CreateDirectory(Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + softName);
        }

        // The file content is the Base64 text from Encrypt, at Documents/softName/name.sav joined
        // with forward slashes.
        StreamWriter writer = new System.IO.StreamWriter(Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + softName + "/" + name + ".sav");
        writer.Write(saveText);
        writer.Flush();
        writer.Close();
        if(debug)
            Debuger.Log("Written to: " + Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + softName + "/" + name + ".sav");
    }

    /// <summary>
    /// Reverse of write: reads the whole file, Base64-decodes and DES-decrypts it, parses the XML
    /// and appends one Flag per /data/flag element to whatever the list already holds.
    /// </summary>
    void loadFromFile(string fName)
    {
        XmlDocument xmlSave = new XmlDocument();
        // A null resolver stops the parser from fetching external resources, such as DTDs, that
        // the document refers to.
        xmlSave.XmlResolver = null;

        XPathNavigator naNav;
        UTF8Encoding u8e = new System.Text.UTF8Encoding();

        if (!File.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + softName + "/" + fName + ".sav"))
        {
            // This exception propagates out of the constructor that asked for the load.
            throw new Exception("Save dose not exist!");
        }

        TextReader tr = new StreamReader(Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + "/" + softName + "/" + fName + ".sav");
        string toLoad = tr.ReadToEnd();
        tr.Close();
        // Decrypt throws on empty content, bad Base64 or bad padding; those exceptions propagate
        // as they are, unlike the XML error below, which is rewrapped.
        toLoad = Decrypt(toLoad);

        // Intercept the loading error
        try 
        {
            // The decrypted text is re-encoded as UTF-8 bytes for Load; any parse failure is
            // replaced by a generic exception, so the parser's detail is not passed on.
            xmlSave.Load(new MemoryStream(u8e.GetBytes(toLoad)));
        } 
        catch 
        {
            throw new Exception("Save XML has errors");
        }


        naNav = xmlSave.CreateNavigator();


        XPathExpression exp = naNav.Compile("/data/flag");
        XPathNodeIterator iterator = naNav.Select(exp);
        while (iterator.MoveNext())
        {
            // CurrentPosition is 1-based, which matches XPath positional predicates, so on the
            // third flag the queries become /data/flag[3]/name and so on. Each child is found by a
            // new absolute query from the root.
            XPathExpression expName = naNav.Compile("/data/flag[" + iterator.CurrentPosition + "]/name");
            XPathExpression expType = naNav.Compile("/data/flag[" + iterator.CurrentPosition + "]/type");
            XPathExpression expVal = naNav.Compile("/data/flag[" + iterator.CurrentPosition + "]/value");

            XPathNodeIterator iterator1 = naNav.Select(expName);
            XPathNodeIterator iterator2 = naNav.Select(expType);
            XPathNodeIterator iterator3 = naNav.Select(expVal);

            // Only the first matching name, type and value element of each flag is used.
            iterator1.MoveNext();
            iterator2.MoveNext();
            iterator3.MoveNext();

            // ValueAsInt parses the <type> text; a number outside 1 to 4 gives a FlagType that
            // matches no case below, so that flag keeps its constructor defaults.
            Flag toAdd = new Flag(iterator1.Current.Value, (FlagType) iterator2.Current.ValueAsInt);

            switch (toAdd.type)
            {
                case FlagType.boolean:
                    // Any text other than exactly "True", including "true", reads as false.
                    toAdd.swich = (iterator3.Current.Value == "True") ? true : false;
                    break;

                case FlagType.number:
                    // float.Parse uses the current culture, as did the ToString that wrote the
                    // value.
                    toAdd.val = float.Parse(iterator3.Current.Value);
                    break;

                case FlagType.vector:

                    XPathExpression expX = naNav.Compile("/data/flag[" + iterator.CurrentPosition + "]/value/x");
                    XPathExpression expY = naNav.Compile("/data/flag[" + iterator.CurrentPosition + "]/value/y");
                    XPathExpression expZ = naNav.Compile("/data/flag[" + iterator.CurrentPosition + "]/value/z");

                    XPathNodeIterator iteratorX = naNav.Select(expX);
                    XPathNodeIterator iteratorY = naNav.Select(expY);
                    XPathNodeIterator iteratorZ = naNav.Select(expZ);

                    iteratorX.MoveNext();
                    iteratorY.MoveNext();
                    iteratorZ.MoveNext();

                    // Each axis comes from its own child element of <value>, written by the vector
                    // case in write.
                    toAdd.x = float.Parse(iteratorX.Current.Value);
                    toAdd.y = float.Parse(iteratorY.Current.Value);
                    toAdd.z = float.Parse(iteratorZ.Current.Value);

                    break;

                case FlagType.text:
                    // Value returns the unescaped text, undoing the Escape applied in write.
                    toAdd.text = iterator3.Current.Value;
                    break;
            }


            // Loading does not check for duplicate names either; a repeated name is appended like
            // any other.
            flags.Add(toAdd);
        }
    }

    /// <summary>
    /// Will return chosen flag as a boolean 
    /// </summary>
    /// <param name="name">Flag name</param>
    /// <returns>Flag value as a boolean</returns>
    public bool getValueAsBoolean(string name)
    {
        // The name is looked up twice, once to test for the NOTFOUND sentinel and once to fetch; a
        // missing name and a type mismatch throw different messages.
        if (getFlag(name).flagName == "NOTFOUND")
        {
            throw new Exception("Flag not found, use addFLag");
        }

        Flag temp = getFlag(name);

        if (temp.type != FlagType.boolean)
        {
            throw new Exception("Wrong flag type");
        }

        return temp.swich;
    }

    /// <summary>
    /// Will return chosen flag as a float
    /// </summary>
    /// <param name="name">Flag name</param>
    /// <returns>Flag value as a float</returns>
    public float getValueAsFloat(string name)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            throw new Exception("Flag not found, use addFLag");
        }

        Flag temp = getFlag(name);

        if (temp.type != FlagType.number)
        {
            throw new Exception("Wrong flag type");
        }

        return temp.val;
    }


    /// <summary>
    /// Will return chosen flag as a string
    /// </summary>
    /// <param name="name">Flag name</param>
    /// <returns>Flag value as a string</returns>
    public string getValueAsText(string name)
    {
        // Unlike the other getters, this message includes the requested name.
        if (getFlag(name).flagName == "NOTFOUND")
        {
            throw new Exception("Flag not found \"" + name + "\", use addFLag");
        }

        Flag temp = getFlag(name);

        if (temp.type != FlagType.text)
        {
            throw new Exception("Wrong flag type");
        }

        return temp.text;
    }

    /// <summary>
    /// Will return chosen flag as a Vector3
    /// </summary>
    /// <param name="name">Flag name</param>
    /// <returns>Flag value as a Vector3</returns>
    public Vector3 getValueAsVector3(string name)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            throw new Exception("Flag not found, use addFLag");
        }

        Flag temp = getFlag(name);

        if (temp.type != FlagType.vector)
        {
            throw new Exception("Wrong flag type");
        }

        // Rebuilds the Vector3 from the three stored components.
        return new Vector3(temp.x,temp.y,temp.z);
    }

    /// <summary>
    /// The flag must already exist with the same type. The message for a missing name lists the
    /// existing names, each with a leading comma, so flags a and b give ",a,b". The old entry is
    /// removed and a new one appended, so the flag moves to the end of the list and of the written
    /// file.
    /// </summary>
    public void setFlag(string name, Vector3 val)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            string test = string.Empty;
            for (int i = 0; i < flags.Count; i++)
            {
                test += "," + ((Flag)this.flags[i]).flagName;
            }
            throw new Exception("Flag not found, current flags are: " + test + ", use addFLag");
        }

        int id = getFlagIndex(name);

        // The replacement is built before the type check but is only stored after the check
        // passes.
        Flag newFlag = new Flag(name, FlagType.vector);

        if (((Flag)flags[id]).type != FlagType.vector)
        {
            throw new Exception("Wrong flag type");
        }

        newFlag.x = val.x;
        newFlag.y = val.y;
        newFlag.z = val.z;

        // Remove and re-add rather than assign into the list, because the ArrayList holds boxed
        // copies; removing first keeps a single entry for this name.
        flags.RemoveAt(id);
        flags.Add(newFlag);
    }

    /// <summary>
    /// Same replace-at-end pattern as the vector overload, for number flags.
    /// </summary>
    public void setFlag(string name, float val)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            string test = string.Empty;
            for (int i = 0; i < flags.Count; i++)
            {
                test += "," + ((Flag)this.flags[i]).flagName;
            }
            throw new Exception("Flag not found, current flags are: " + test + ", use addFLag");
        }

        int id = getFlagIndex(name);

        Flag newFlag = new Flag(name, FlagType.number);

        if (((Flag)flags[id]).type != FlagType.number)
        {
            throw new Exception("Wrong flag type");
        }

        newFlag.val = val;

        flags.RemoveAt(id);
        flags.Add(newFlag);
    }

    /// <summary>
    /// Same replace-at-end pattern, for boolean flags.
    /// </summary>
    public void setFlag(string name, bool val)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            string test = string.Empty;
            for (int i = 0; i < flags.Count; i++)
            {
                test += "," + ((Flag) this.flags[i]).flagName;
            }
            throw new Exception("Flag not found, current flags are: " + test + ", use addFLag");
        }

        int id = getFlagIndex(name);

        Flag newFlag = new Flag(name, FlagType.boolean);

        if (((Flag)flags[id]).type != FlagType.boolean)
        {
            throw new Exception("Wrong flag type");
        }

        newFlag.swich = val;

        flags.RemoveAt(id);
        flags.Add(newFlag);
    }

    /// <summary>
    /// Same replace-at-end pattern, for text flags.
    /// </summary>
    public void setFlag(string name, string text)
    {
        if (getFlag(name).flagName == "NOTFOUND")
        {
            string test = string.Empty;
            for (int i = 0; i < flags.Count; i++)
            {
                test += "," + ((Flag)this.flags[i]).flagName;
            }
            throw new Exception("Flag not found, current flags are: " + test + ", use addFLag");
        }

        int id = getFlagIndex(name);

        Flag newFlag = new Flag(name, FlagType.text);

        if (((Flag)flags[id]).type != FlagType.text)
        {
            throw new Exception("Wrong flag type");
        }

        newFlag.text = text;

        flags.RemoveAt(id);
        flags.Add(newFlag);
    }

    /// <summary>
    /// Linear search that returns the first flag whose name matches. A miss returns a text flag
    /// named NOTFOUND, which is why callers compare flagName to that string and why hasFlag refuses
    /// that name.
    /// </summary>
    Flag getFlag(string name)
    {
        for (int i = 0; i < flags.Count; i++)
        {
            if (((Flag)flags[i]).flagName == name)
            {
                return (Flag) flags[i];
            }
        }
        return new Flag("NOTFOUND",FlagType.text);
    }

    /// <summary>
    /// Same search as getFlag but returns the position, or -1 on a miss; setFlag calls it only
    /// after getFlag has found the name, so it never sees -1 there.
    /// </summary>
    int getFlagIndex(string name)
    {
        for (int i = 0; i < flags.Count; i++)
        {
            if (((Flag)flags[i]).flagName == name)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Throws if the name is the reserved sentinel or is already in the list.
    /// </summary>
    void checkFlag(string fName)
    {
        if (fName == "NOTFOUND")
        {
            throw new Exception("Flag cannot be called NOTFOUND");
        }

        if (getFlag(fName).flagName != "NOTFOUND")
        {
            throw new Exception("Flag witch chosen name already exists!");
        }
    }

    /// <summary>
    /// Throws for the sentinel name instead of answering, since getFlag could not tell it apart
    /// from a miss.
    /// </summary>
    public bool hasFlag(string name)
    {
        if (name == "NOTFOUND")
        {
            throw new Exception("Flag cannot be called NOTFOUND");
        }

        if (getFlag(name).flagName != "NOTFOUND")
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Writes the text through a StreamWriter into a DES CryptoStream over memory, then
    /// Base64-encodes the ciphertext. FlushFinalBlock must follow the writer flush so the last
    /// partial block is padded and written; without it the output is cut short and cannot be
    /// decrypted.
    /// </summary>
    private string Encrypt(string originalString)
    {
        // Null and empty input both throw; write never passes an empty string, because its text
        // always holds at least the <data> tags.
        if (String.IsNullOrEmpty(originalString))
        {
            throw new ArgumentNullException("The string which needs to be encrypted can not be null.");
        }
        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        MemoryStream memoryStream = new MemoryStream();
        CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateEncryptor(bytes, bytes), CryptoStreamMode.Write);
        StreamWriter writer = new StreamWriter(cryptoStream);
        writer.Write(originalString);
        writer.Flush();
        cryptoStream.FlushFinalBlock();
        writer.Flush();
        // GetBuffer returns the whole internal buffer, which can be longer than the data, so only
        // the first Length bytes are encoded.
        return Convert.ToBase64String(memoryStream.GetBuffer(), 0, (int)memoryStream.Length);
    }

    /// <summary>
    /// Decrypt the given string.
    /// Assumes that the same key was used to encrypt the string.
    /// </summary>
    /// <param name="cryptedString">String to be decrypted.</param>     
    /// <returns>Decrypted string.</returns>
    private string Decrypt(string cryptedString)
    {
        if (String.IsNullOrEmpty(cryptedString))
        {
            throw new ArgumentNullException("The string which needs to be decrypted can not be null.");
        }
        DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        // FromBase64String throws a FormatException on text that is not valid Base64.
        MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(cryptedString));
        CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoProvider.CreateDecryptor(bytes, bytes), CryptoStreamMode.Read);
        // The StreamWriter in Encrypt uses UTF-8 by default, which is also the StreamReader's
        // default here.
        StreamReader reader = new StreamReader(cryptoStream);
        return reader.ReadToEnd();
    }

    /// <summary>
    /// Human-readable dump of every flag, numbered from 0, with its type and value on an indented
    /// line.
    /// </summary>
    public override string ToString()
    {
        string returnString = string.Empty;
        int count = 0;
        // ToArray(typeof(Flag)) unboxes the list into a typed array.
        Flag[] temp = (this.flags.ToArray(typeof(Flag)) as Flag[]);

        returnString = "Number of flags: " + temp.Length.ToString();
        foreach (Flag tempFlag in temp)
        {
            returnString += "\nFlag #" + count.ToString() + " (" + tempFlag.flagName + ")";
            switch (tempFlag.type)
            {
                case FlagType.boolean:
                    returnString += "\n\t\tFlag type: boolean, value: " + tempFlag.swich.ToString();
                    break;

                case FlagType.number:
                    returnString += "\n\t\tFlag type: float, value: " + tempFlag.val.ToString();
                    break;

                case FlagType.text:
                    returnString += "\n\t\tFlag type: string, value: " + tempFlag.text;
                    break;

                case FlagType.vector:
                    Vector3 temp2 = new Vector3(tempFlag.x, tempFlag.y, tempFlag.z);
                    returnString += "\n\t\tFlag type: Vector3, value: " + temp2.ToString();
                    break;
            }
            returnString += "\nEnd flag #" + count.ToString() + " (" + tempFlag.flagName + ")";
            count++;
        }
        return returnString;
    }
}

/*
 * Keeps the player's profile, points and texture choices in a lazily created singleton.
 * SaveManager fills it on load, reset replaces it while carrying the texture arrays over, and
 * sendScore posts the points as a form.
 */
using UnityEngine;
using System;

public class PlayerStats 
{
	public string name;
	public string nick;
	public string cMission;
	public int texturePackBoy;
	public int texturePackGirl;
	
	public string id = "";
	private int _points;

	private PlayerStats()
	{
		instance = this;
	}
	
	public int points
	{
		get
		{
			return _points;
		}
		// Negative values clamp to 0, so subtracting 50 from 30 points leaves 0.
		set
		{
			if(value <0)
				_points = 0;
			else
				_points = value;
		}
	}
	public Texture[] boyTextures;
	public Texture[] girlTextures;
	private static PlayerStats instance = null;
	
	public static PlayerStats getInstance()
	{
		if(instance == null)
			new PlayerStats();
		return instance;
	}

	public static void reset()
	{
		PlayerStats p = instance;
		new PlayerStats();
		instance.boyTextures = p.boyTextures;
		instance.girlTextures = p.girlTextures;
	}
	
	public Texture[] getPlayerTextures()
	{
		SaveManager.Instance.getConfig();
		SaveManager.Instance.dispatchChange();
		
		// The pack numbers index the arrays directly, so each must be below its array's length.
		return new Texture[]{ boyTextures[texturePackBoy], girlTextures[texturePackGirl] };
	}
	
	public void generateID()
	{
		// Once id is non-empty a second call throws, keeping the first value.
		if(id != "")
			throw new System.Exception("ID already exsists, generating it again will cause tracking loss!");
		Randomizer r = new Randomizer(1,1000000);

		id = name + "_" + nick + r.getSemi();
	}
	
	public void sendScore()
	{	
		// Nothing is posted for zero points, and the request is neither awaited nor checked.
		if(points > 0)
		{
			Randomizer r = new Randomizer(1,10000);
			WWWForm form = new WWWForm();
			
		//Then, you put all the data into the form.
	        form.AddField("ID", id);
			form.AddField("softID", 92);
			
			form.AddField("name", name);
			form.AddField("uName", nick);
			form.AddField("points", _points);
			
			WWW www = new WWW("http://scores.example/addScore.php?r="+r.getRandom(true).ToString(), form);
			www.GetType();
		}
	}
	
}

/*
 * Forwards string, float and int reads and writes to ZPlayerPrefs, which Awake initializes with a
 * password and salt; the int and float getters pass true as an extra argument.
 */
using UnityEngine;

public class Prefs : MonoBehaviour {
	
	/// <summary>
	/// Reads made through this object before its Awake has run would reach ZPlayerPrefs before it
	/// is initialized.
	/// </summary>
	void Awake () {
		ZPlayerPrefs.Initialize("YOUR_PREFS_PASSWORD","YOUR_PREFS_SALT");
	}
	
	public void SetString (string _key,string _value ) {
		ZPlayerPrefs.SetString(_key,_value);
	}

	public string GetString (string _key,string _def) {
		return ZPlayerPrefs.GetString (_key, _def);
		}



	
	public void setFloat(string _key, float _val){
		ZPlayerPrefs.SetFloat (_key, _val);
	}
	public float GetFloat (string _key,float _def ) {
		return ZPlayerPrefs.GetFloat (_key, _def, true);
		}




	
	public void setInt(string _key, int _val){
		ZPlayerPrefs.SetInt (_key, _val);
	}

	public int GetInt (string _key,int _val ) {
		return ZPlayerPrefs.GetInt (_key, _val, true);
		}




}

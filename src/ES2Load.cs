/*
 * Static helpers that read and write saved values through ES2, falling back to caller-supplied
 * defaults. Each loader returns the stored value only when the key exists and the shared loadOn
 * flag is true. Otherwise, or if ES2 throws, it returns the default. The array loaders copy into a
 * fresh array of the requested length, and Save retries once after deleting the key.
 */
using UnityEngine;

public class ES2Load : MonoBehaviour {

	public static ES2Settings settings;
	
	/// <summary>
	/// Set through LoadOn; when false every load returns its default and Delete does nothing, while
	/// Save still writes.
	/// </summary>
	static bool loadOn=true;
	public static void LoadOn(bool t){
		loadOn = t;
	}

	/// <summary>
	/// With len 0 the stored array is returned whole, or null when absent. Otherwise a stored
	/// [4,5,6] gives [4,5] for len 2 and [4,5,6,0,0] for len 5. If ES2 throws, the blank array is
	/// returned, which for len 0 is empty rather than null. The other array loaders follow the same
	/// rules.
	/// </summary>
	public static int[] LoadIntArray(int len,string key){
		

		int[] temp = new int[len];

		try{
			if(ES2.Exists(key)&&loadOn){
				
				int[] array = ES2.LoadArray<int>(key);
				
				if(len==0){
					return array;
				}
				
				int ARRAYLen = array.Length;
				
				if(ARRAYLen>len){
					ARRAYLen=len;
				}
				
				for(int i=0;i<ARRAYLen;i++){
					temp[i]=array[i];
				}
				
			}
		}catch{
			print("eeee");
			return temp;
		}
		if(len==0){
			return null;
		}
		return temp;


	}
	public static double[] LoadDoubleArray(int len,string key){
	
		
		double[] temp = new double[len];
		
		try{
			if(ES2.Exists(key)&&loadOn){
				
				double[] array = ES2.LoadArray<double>(key);
				
				if(len==0){
					return array;
				}
				
				int ARRAYLen = array.Length;
				
				if(ARRAYLen>len){
					ARRAYLen=len;
				}
				
				for(int i=0;i<ARRAYLen;i++){
					temp[i]=array[i];
				}
				
			}
		}catch{
			print("ssss");
			return temp;
		}
		if(len==0){
			return null;
		}
		return temp;
		
		
	}
	public static float[] LoadFloatArray(int len,string key){
		
		
		float[] temp = new float[len];
		
		try{
			if(ES2.Exists(key)&&loadOn){
				
				float[] array = ES2.LoadArray<float>(key);
				
				if(len==0){
					return array;
				}
				
				int ARRAYLen = array.Length;
				
				if(ARRAYLen>len){
					ARRAYLen=len;
				}
				
				for(int i=0;i<ARRAYLen;i++){
					temp[i]=array[i];
				}
				
			}
		}catch{
			return temp;
		}
		if(len==0){
			return null;
		}
		return temp;
		
		
	}
	public static bool[] LoadBoolArray(int len,string key){
		
		
		bool[] temp = new bool[len];
		
		try{
			if(ES2.Exists(key)&&loadOn){
				
				bool[] array = ES2.LoadArray<bool>(key);
				
				if(len==0){
					return array;
				}
				
				int ARRAYLen = array.Length;
				
				if(ARRAYLen>len){
					ARRAYLen=len;
				}
				
				for(int i=0;i<ARRAYLen;i++){
					temp[i]=array[i];
				}
				
			}
		}catch{
			return temp;
		}
		if(len==0){
			return null;
		}
		return temp;

	}
	
	public static string[] LoadStringArray(int len,string key){
		
		
		string[] temp = new string[len];
		
		try{
			if(ES2.Exists(key)&&loadOn){
				
				string[] array = ES2.LoadArray<string>(key);
				
				if(len==0){
					return array;
				}
				
				int ARRAYLen = array.Length;
				
				if(ARRAYLen>len){
					ARRAYLen=len;
				}
				
				for(int i=0;i<ARRAYLen;i++){
					temp[i]=array[i];
				}
				
			}
		}catch{
			return temp;
		}
		if(len==0){
			return null;
		}
		return temp;
		
		
	}

	/// <summary>
	/// Scalar loaders return init when the key is absent, loadOn is false or loading throws.
	/// </summary>
	public static string LoadString(string init, string key) {

		try{
			if(ES2.Exists(key)&&loadOn){
				string num = ES2.Load<string>(key);
				return num;
			}
		}catch{
			return init;
		}
		return init;	
	}
	public static int LoadInt(int init, string key) {
		
		try{
			if(ES2.Exists(key)&&loadOn){
				int num = ES2.Load<int>(key);
				return num;
			}
		}catch{
			return init;
		}
		return init;	
	}
	public static float LoadFloat(float init, string key) {
		
		try{
			if(ES2.Exists(key)&&loadOn){
				float num = ES2.Load<float>(key);
				return num;
			}
		}catch{
			return init;
		}
		return init;	
	}
	/// <summary>
	/// With errorOn set, only a thrown exception yields errorInit; a missing key or loadOn false
	/// still yields init.
	/// </summary>
	public static double LoadDouble(double init, string key,bool errorOn=false,double errorInit=0) {
		
		try{
			if(ES2.Exists(key)&&loadOn){
				double num = ES2.Load<double>(key);
				return num;
			}
		}catch{
			if(errorOn){
				return errorInit;
			}else{
				return init;
			}
		}
		return init;	
	}
	
	public static bool LoadBool(bool init, string key) {
		
		try{
			if(ES2.Exists(key)&&loadOn){
				bool num = ES2.Load<bool>(key);
				return num;
			}
		}catch{
			return init;
		}
		return init;	
	}
	
	/// <summary>
	/// If the first save throws, the key is deleted and saved once more; a second exception is not
	/// caught and reaches the caller.
	/// </summary>
	public static void Save(double num, string key) {

		try{
			ES2.Save<double>(num, key);
		}catch{
			ES2.Delete(key);
			ES2.Save<double>(num, key);
		}
	}
	
	public static void Save(double[] num, string key) {
		
		try{
			ES2.Save<double>(num, key);
		}catch{
			ES2.Delete(key);
			ES2.Save<double>(num, key);
		}
	}
	
	public static void Save(int num, string key) {
		
		try{
			ES2.Save<int>(num, key);
		}catch{
			ES2.Delete(key);
			ES2.Save<int>(num, key);
		}
	}
	
	public static void Save(int[] num, string key) {
		
		try{
			ES2.Save<int>(num, key);
		}catch{
			ES2.Delete(key);
			ES2.Save<int>(num, key);
		}
	}

	/// <summary>
	/// Exceptions are swallowed, so a delete that throws leaves the key in place without notice.
	/// </summary>
	public static void Delete(string key) {
		
		try{
			if(ES2.Exists(key)&&loadOn){
				ES2.Delete(key);
			}
		}catch{
			
		}
	}
}

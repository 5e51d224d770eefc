/*
 * Reads configText in Awake as JSON with a "Languages" array. Each entry's "id" is registered as a
 * language, and then each object in its "defs" array adds its "id" and "text" pair to that
 * language.
 */
using UnityEngine;
using Jboy;

public class Configurator : MonoBehaviour {
	
	public TextAsset configText;
	
	void Awake() {
		Parse();
	}

	public void Parse() {
        JsonTree tree = JsonTree.ReadTree(configText.text);
        JsonObject root = tree.AsObject;

        JsonArray jsonLangs = root["Languages"].AsArray;
        for (int i = 0; i < jsonLangs.Count; ++i)
        {
			string langId = jsonLangs[i].AsObject["id"].AsString.Value;
            JsonArray jsonDefs = jsonLangs[i].AsObject["defs"].AsArray;

			Language.AddLanguage(langId);
            for (int j = 0; j < jsonDefs.Count; ++j)
            {
				string defId = jsonDefs[j].AsObject["id"].AsString.Value;
				string defText = jsonDefs[j].AsObject["text"].AsString.Value;
				
				Language.AddId(langId, defId, defText);
            }
        }
	}
}

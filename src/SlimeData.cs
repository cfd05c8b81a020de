/*
 * Snapshots Unity materials, audio sources and lights into plain serializable fields and later
 * writes those fields back onto live objects. Textures, clips, meshes and materials are stored by
 * name and reloaded through Resources, except a main texture named "__user", whose pixels travel
 * as PNG bytes. Each snapshot stamps SlimeStorage.currentVersion when it is built. DecoElement
 * turns a DecoElementData into loaded assets, using MaterialData.GetMaterial for each child
 * material.
 */
using UnityEngine;

[System.Serializable]
public class MaterialData
{
    public string name;
    public SerializableColor color;
    public string mainTx;
    public string normalTx;
    public string detailAlbedoTx;
    public string metallicTx;
    public float smoothness;
    public float smoothnessMetallic;
    public float metallic;
    public float normalScale;
    public SerializableVector3 txOffset;
    public SerializableVector3 txScale;
    public bool isEmission;
    public SerializableColor emissionColor;
    /// <summary>
    /// Set only when the main texture is named "__user"; otherwise null, and Apply reloads the main
    /// texture by the name in mainTx.
    /// </summary>
    public byte[] userTexturePng;
    public byte[] version;

    public MaterialData(Material mat)
    {
        version = SlimeStorage.currentVersion;
        if (mat != null)
        {
            // The cleaned name is what GetMaterial appends to SlimeStorage.MATERIAL_PATH, so it
            // must match a material asset's resource path.
            name = GameUtils.CleanObjName(mat.name);
            if (mat.shader.name == "Mobile/Particles/VertexLit Blended") //this is the tron shader
            {
                //this is a hack. tron shader stores albedo under _EmisColor, not _Color
                color = mat.GetColor("_EmisColor");
            }
            else
            {
                color = mat.color;
            }
            // Empty string stands for no texture; LoadTexture turns an empty name back into null.
            mainTx = mat.mainTexture == null ? string.Empty : mat.mainTexture.name;
            if (mainTx == "__user")
            {
                Texture2D userTexture = (Texture2D)mat.mainTexture;
                // The captured texture must be readable for EncodeToPNG to succeed.
                userTexturePng = userTexture.EncodeToPNG();
            }
            Texture normMap = mat.GetTexture("_BumpMap");
            normalTx = normMap == null ? string.Empty : normMap.name;

            Texture detailAlbedoMap = mat.GetTexture("_DetailAlbedoMap");
            detailAlbedoTx = detailAlbedoMap == null ? string.Empty : detailAlbedoMap.name;

            Texture metallicMap = mat.GetTexture("_MetallicGlossMap");
            metallicTx = metallicMap == null ? string.Empty : metallicMap.name;

            metallic = mat.GetFloat("_Metallic");
            // smoothness comes from _GlossMapScale and smoothnessMetallic from _Glossiness; Apply
            // writes them back to the same properties, and smoothness to _Shininess as well.
            smoothness = mat.GetFloat("_GlossMapScale");

            smoothnessMetallic = mat.GetFloat("_Glossiness");
            normalScale = mat.GetFloat("_BumpScale");

            txOffset = mat.mainTextureOffset;
            txScale = mat.mainTextureScale;

            // The keyword state is kept separately from the colour, so Apply can turn emission on
            // or off explicitly.
            isEmission = mat.IsKeywordEnabled("_EMISSION");
            emissionColor = mat.GetColor("_EmissionColor");
        }
    }
    /// <summary>
    /// Returns a new material built from the named asset with every saved field applied, or null
    /// when nothing can be loaded.
    /// </summary>
    public Material GetMaterial()
    {
        // A material saved from null, or with an empty cleaned name, has nothing to load.
        if (string.IsNullOrEmpty(name))
            return null;
        string resPath = SlimeStorage.MATERIAL_PATH + name;
        Material mat = Resources.Load<Material>(resPath);
        if (mat == null)
        {
            MissingSlimeElementException.throwIfEnabled("Missing Material: " + name);
            Debug.LogWarning("Unable to load material: " + resPath);
            return null;
        }

        // Apply then edits this copy rather than the asset loaded through Resources, which other
        // users of that asset may share.
        mat = Object.Instantiate<Material>(mat);
        Apply(mat);
        return mat;
    }

    /// <summary>
    /// For example, "rock" below High quality tries "Textures-Low/rock" first and falls back to
    /// "Textures/rock"; at High it goes straight to "Textures/rock".
    /// </summary>
    private Texture LoadTexture(string txname)
    {
        if (string.IsNullOrEmpty(txname))
            return null;
        Texture tex = null;
        // try low res first
        if (Slimer.renderQuality != RenderQuality.High)
            tex = Resources.Load<Texture>("Textures-Low/" + txname);
        if (tex == null)    // load high res if low res not selected or unavailable
            tex = Resources.Load<Texture>("Textures/" + txname);
        if (tex == null)    // still not found
            MissingSlimeElementException.throwIfEnabled("Missing Texture: " + txname);
        return tex;
    }

    public void Apply(Material mat)
    {
        mat.color = color;
        //it's not clear that it matters to set all it's params
        mat.SetColor("_EmisColor", color);  //OR THIS TWO LINES ARE THE HACK THAT MAKES TRON SHADER HAVE COLOR

        //load the user texture before the normal texture override
        if (userTexturePng != null)
        {
            // LoadImage replaces the 2x2 placeholder size with the PNG's own dimensions.
            Texture2D userTexture = new Texture2D(2, 2, TextureFormat.RGB24, false);
            userTexture.LoadImage(userTexturePng);
            userTexture.wrapMode = TextureWrapMode.Repeat;
            // Keeping the "__user" name means a later MaterialData built from this material
            // encodes the pixels again instead of trying to load them by name.
            userTexture.name = mainTx;
            userTexture.Apply();
            mat.mainTexture = userTexture;
        }
        else
        {
            mat.mainTexture = mainTx == string.Empty ? null : LoadTexture(mainTx);
        }

        mat.SetTexture("_BumpMap", LoadTexture(normalTx));
        Texture dtTex = LoadTexture(detailAlbedoTx);
        mat.SetTexture("_DetailAlbedoMap", dtTex);
        // The detail and metallic-map keywords follow whether the texture loaded, so a missing
        // texture also switches its shader feature off.
        SetKeyword(mat, "_DETAIL_MULX2", dtTex != null);
        Texture mrTex = LoadTexture(metallicTx);
        mat.SetTexture("_MetallicGlossMap", mrTex);
        SetKeyword(mat, "_METALLICGLOSSMAP", mrTex != null);
        mat.SetFloat("_Metallic", metallic);
        mat.SetFloat("_Shininess", smoothness);
        mat.SetFloat("_GlossMapScale", smoothness);
        mat.SetFloat("_Glossiness", smoothnessMetallic);
        mat.SetFloat("_BumpScale", normalScale);

        mat.mainTextureOffset = txOffset;
        mat.mainTextureScale = txScale;
        if (isEmission)
            mat.EnableKeyword("_EMISSION");
        else
            mat.DisableKeyword("_EMISSION");

        mat.SetColor("_EmissionColor", emissionColor);
    }

    /// <summary>
    /// Warns whenever the requested state differs from the current one, then sets the keyword
    /// either way.
    /// </summary>
    private void SetKeyword(Material mat, string keyword, bool isEnabled)
    {
        if (mat.IsKeywordEnabled(keyword) != isEnabled)
            Debug.LogWarning("Keyword was not previously enabled. This will probably not work on a mobile device");

        if (isEnabled)
            mat.EnableKeyword(keyword);
        else
            mat.DisableKeyword(keyword);
    }
}
[System.Serializable]
public class AudioSourceData
{
    public string clipName;
    public float pitch;
    public float volume;
    public byte[] version;

    public AudioSourceData(AudioSource audioSrc)
    {
        version = SlimeStorage.currentVersion;
        clipName = audioSrc.clip.name;
        pitch = audioSrc.pitch;
        volume = audioSrc.volume;
    }
    public void Apply(AudioSource audioSrc)
    {
        // The clip comes from "Audio/" plus the saved name; pitch and volume are still applied
        // when the clip is missing.
        audioSrc.clip = Resources.Load<AudioClip>("Audio/" + clipName);
        if (audioSrc.clip == null)
        {
            MissingSlimeElementException.throwIfEnabled("Missing AudioClip: " + clipName);
        }
        audioSrc.pitch = pitch;
        audioSrc.volume = volume;
    }
}
[System.Serializable]
public class LightData
{
    public bool isActive;
    public LightType lightType;
    public float lightIntensity;
    public SerializableColor lightColor;
    public SerializableVector3 lightLocalPos;
    public SerializableQuaternion lightLocalRotation;
    public byte[] version;

    public LightData()
    {
        version = SlimeStorage.currentVersion;
    }

    public LightData(Light l)
    {
        version = SlimeStorage.currentVersion;
        isActive = l.gameObject.activeSelf;
        lightType = l.type;
        lightIntensity = l.intensity;
        lightColor = l.color;
        lightLocalPos = l.transform.localPosition;
        lightLocalRotation = l.transform.localRotation; 
    }

    /// <summary>
    /// Copies colour and local pose, then converts intensity if the saved light type differs from
    /// the target light's type.
    /// </summary>
    public void Apply(Light l)
    {
        if (l == null)
            return;
        l.color = lightColor;
        l.transform.localPosition = lightLocalPos;
        l.transform.localRotation = lightLocalRotation;
        // Same type: the saved intensity is copied unchanged.
        if (lightType == l.type)
            l.intensity = lightIntensity;
        else if (lightType == LightType.Point && l.type == LightType.Directional)
        {
            //if loading old save file, reset directional light rotation to good default
            if (lightLocalRotation.ToQuaternion() == Quaternion.identity)
            {
                l.transform.LookAt(Vector3.zero);
                if (lightLocalRotation.ToQuaternion() == Quaternion.identity)
                    l.transform.localEulerAngles = new Vector3(10, -8, 0);
            }
           
            //convert point to directional
            float pointToDirIntensity = 4f / Mathf.Max(l.transform.position.magnitude, 0.1f);
            // Example: a light 8 units from the world origin gives 4 / 8 = 0.5, so a saved
            // intensity of 2 becomes 1, within the 0.5 to 1.7 clamp; the 0.1 floor keeps a light
            // at the origin from dividing by zero.
            l.intensity =  Mathf.Clamp(lightIntensity * pointToDirIntensity, 0.5f, 1.7f);
        }
        else if (lightType == LightType.Directional && l.type == LightType.Point)
        {
            // convert directional to point
            float dirToPointIntensity = (Mathf.Max(l.transform.position.magnitude, 0.1f) / 4f);
            // Example: at 8 units the factor is 8 / 4 = 2, so a saved intensity of 1 becomes 2;
            // results below 0.5 are raised to 0.5.
            l.intensity = Mathf.Max(0.5f, lightIntensity * dirToPointIntensity);
        }
        else
        {
            // Other type pairs keep the saved intensity as is, after logging an error.
            Debug.LogError("Unsupported light types: (lightType=" + this.lightType + ", l.type=" + l.type);
            l.intensity = lightIntensity;
        }
    }
}

[System.Serializable]
public class DecoElement
{
    public GameObject childObject;
    public Material[] childMaterials;
    public bool allowChild3dRotation;
    public bool allowChildStretch;
    [Range(0, 2)]
    public float childHeight;

    //these things are not stored in the gameObject, they are gameObject parms
    public string decoName = string.Empty;
    /// <summary>
    /// Defaults here are replaced by the constructor's copy from DecoElementData.
    /// </summary>
    public int childCount = 1000;
    [Range(0.1f, 10f)]
    public float childScale = 1f;

    /// <summary>
    /// An empty childObject name leaves childObject null; a missing mesh is reported and also
    /// leaves it null.
    /// </summary>
    public DecoElement(DecoElementData src)
    {
        childObject = null;
        if (src.childObject != string.Empty)
        {
            childObject = Resources.Load<GameObject>("Meshes/" + src.childObject);
            if (childObject == null)
            {
                MissingSlimeElementException.throwIfEnabled("Missing GameObject: " + src.childObject);
            }
        }
        childMaterials = null;
        if (src.childMaterials != null)
        {
            // The array keeps the source length, so null or unloadable entries stay null at the
            // same index.
            childMaterials = new Material[src.childMaterials.Length];
            for (int i = 0; i < src.childMaterials.Length; i++)
            {
                if (src.childMaterials[i] != null)
                    childMaterials[i] = src.childMaterials[i].GetMaterial();
            }
        }
        decoName = src.decoName;
        childCount = src.childCount;
        allowChild3dRotation = src.allowChild3dRotation;
        allowChildStretch = src.allowChildStretch;
        // A zero scale, such as from data that never set it, becomes 1 so children are not shrunk
        // to nothing.
        childScale = src.childScale == 0 ? 1 : src.childScale;
        childHeight = src.childHeight;
    }
}

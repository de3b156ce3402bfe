using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Builds a spinning column of platforms one level apart, shades each one along a colour ramp, and
/// caps the column with a finish platform of the same type.
/// </summary>
public class PlatformCreator : MonoBehaviour
{
    /// <summary>
    /// Set elsewhere to request one more platform. Update handles at most one request per frame.
    /// </summary>
    public static bool isCreatePlatform = false;
    public GameObject[] Platforms; // 5 ADET PLATFORM
    public GameObject[] FinishPlatform; // 5 ADET SON PLATFORM
    private int PlatformType; // SEÇİLEN PLATFORM TİPİ
    private float PlatRot; // PLATFORM DÖNME DERECESİ BURADA SABİTLEDİM
    /// <summary>
    /// Starts at 25 while Start builds only 20. Update therefore adds Platformcount - 25 more
    /// regular platforms, for example 215 when Platformcount is 240.
    /// </summary>
    private int platformcreatecount=25; 
    private int platRandom;   // RANGE FOR DEĞİŞKENLERİ
    private int platRotLimit; // RANGE FOR DEĞİŞKENLERİ

    public Material ColoredMat; //RENK DEĞİŞME ALANI
    public Material FunnelColoredMat; // RENK DEĞİŞME ALANI
    public Material RocketMaterials;
    public Material[] SkyBoxMaterial; // ARKA PLAN RESİM KÜRESİ
    public GameObject[] Planets; // ARKADAKİ SAHNELER

    public GameObject Backgorund; // ARKADAN GELEN OBJELERİM 
    private int BackgroundCount;
    private int Platformcount; // OYUNDA ÇIKACAK TOPLAM PLATFORM SAYISI
    private int Platformhight; // HER YENİ PLATFORM BİR ÜSTTE OLUŞUR


    // PLATFORMLARIN DÖNÜŞÜ 
    private float RotateTime;
    private bool isRotate = true;


    //OBJECT RENKLİ 
    private Vector4 ObjectColor;
    private float objectrgbA = 0f; // SIFIRDAN ARTAN RENK DEĞERİ
    private float objectrgbE = 1f; // BİRDEN AZALAN RENK DEĞERİ
    private float objectrgbYA = 0.5f; // YARIM HIZLA ARTAN RENK DEĞERİ
    private float objectrgbYE = 1f; // YARIM HIZLA AZALAN RENK DEĞERİ
    private float objectcolorcount; // SONSUZ PLATFORMUN RENGİNİN GEÇİSİ ADETİ
    private string Colorname;
    private int randomcolors;
    
    void Start ()
    {
        // Must run before any platform is built, since changeMaterial changes channels of the base
        // colour picked here.
        selectColor();
        // 15 - 30 SANIYE ARASI RASTGELE GEÇEN SÜRE SONRA PLATFORM DÖNMESİ TERSİNE GİDEBİLİR SAAT İBRESİ VE TERSİ DÖNEBİLİR
        RotateTime = Random.Range(15, 30);
        // PLATFORMUN 5 FARKLI TİPİ OLDUĞUNDAN GEÇİRÇEM 
        PlatformType = Random.Range(0, Platforms.Length);
        if (PlatformType == 3)
        {
            transform.position = new Vector3(0, 5, 2);
        }
        //ARKA FON 
        BackgroundCount = Random.Range(0,6);
        // The upper bound is exclusive, so the index is 0 to 5. Planets and SkyBoxMaterial each
        // need at least six entries, paired by index.
        GameObject g = Instantiate(Planets[BackgroundCount], Planets[BackgroundCount].transform.position, Planets[BackgroundCount].transform.rotation);
        g.transform.parent = Backgorund.transform;
        RenderSettings.skybox = SkyBoxMaterial[BackgroundCount];
        //RANGE FOR AŞAĞIDA OYUNUN KOLAY OLMAMASI İÇİN

        
        if (GameValues.Level >=0 && GameValues.Level <= 25)
        {
            // A lower limit makes the 185-degree turn likelier. 98 gives it 1 roll in 99 and 94
            // gives 5 in 99. A negative Level matches no branch and leaves the limit at 0, so
            // every platform turns 185.
            platRotLimit = 98;
        }
        else if (GameValues.Level > 25 && GameValues.Level <= 50)
        {
            platRotLimit = 97;
        }
        else if (GameValues.Level > 50 && GameValues.Level <= 75)
        {
            platRotLimit = 96;
        }
        else if (GameValues.Level > 75 && GameValues.Level <= 100)
        {
            platRotLimit = 95;
        }
        else if (GameValues.Level > 100)
        {
            platRotLimit = 94;
        }
        // Level 40 gives 240 platforms. From Level 100 on, the cap of 300 holds.
        Platformcount = 200 + GameValues.Level; // LEVEL ARTTIKÇA PLATFORM SAYISI ARTAR
        if (Platformcount > 300) // EN FAZLA 300 ADET
        {
            Platformcount = 300;
        }
        // Colour step per platform. At 240 platforms it is about 0.0042.
        objectcolorcount = 1f / Platformcount;

        for (int i = 0; i < 20 ; i++) // OYUN İLK ÇIKARKEN
        {
            PlatformCreate(); // PLATFORM CREATE METOD İLE BURADADA UST ÜSTE 20 ADET ÜRET
        }
    }

    void Update ()
    {
        // Direction alternates only from Level 100. Below that the column always turns the same
        // way.
        if (GameValues.Level >= 100)
        {
            if (isRotate) // PLATORMS DÖNÜŞ ZAMANI
            {
                // The y step is a fixed amount per frame.
                transform.Rotate(0, -1.45f, 0 * Time.deltaTime); // SAAT YÖNÜNÜN TERSİNE DÖNER
            }
            else
            {
                transform.Rotate(0, 1.25f, 0 * Time.deltaTime);
            }
            RotateTime -= Time.deltaTime;
            if (RotateTime <= 0)
            {
                // When the countdown ends, a new 15 to 29 second interval starts and the direction
                // reverses.
                RotateTime = Random.Range(15, 30);
                isRotate = !isRotate;
            }
        }
        else
        {
            transform.Rotate(0, -1.45f, 0 * Time.deltaTime); // SAAT YÖNÜNÜN TERSİNE DÖNER
        }
        // PLATFORM KIRILDIKÇA TOPLAM SAYIYA KADAR YENİ PLATFORM ÜRETİR
        if (isCreatePlatform && platformcreatecount < Platformcount)
        {
            PlatformCreate();
            platformcreatecount++;
            isCreatePlatform = false;
        }
        // SON PLATFORM
        if (isCreatePlatform && platformcreatecount == Platformcount)
        {
            // The first block clears the flag. The request that brings the count to Platformcount
            // does not also spawn the finish; the next request does. After that the count exceeds
            // Platformcount and nothing more spawns.
            CreateFinishPlatform();
            platformcreatecount++;
            isCreatePlatform = false;
        }
    }
    // 1-100 ARASI RASTGELE DEĞER ÜRETİR; platRotLimit VE ALTI İSE PLATFORM 5 DERECE,
    // ÜSTÜ İSE 185 DERECE DÖNEREK EKLENİR
    void PlatformCreate ()
    {
        // Integer overload, so the roll is 1 to 99.
        platRandom = Random.Range (1, 100);
        if (platRandom >= 1 && platRandom <= platRotLimit)
        {
            PlatRot += 5;
        }
        if (platRandom > platRotLimit)
        {
            // This is 180 plus the usual 5-degree step, which puts the platform on the opposite
            // side.
            PlatRot += 185;
        }
        // Height comes from the counter, so the first platform sits at y 5 and each next one is 1
        // higher. Yaw adds the column's current rotation to the running PlatRot.
        GameObject g = Instantiate(Platforms[PlatformType],
          new Vector3(Platforms[PlatformType].transform.position.x, Platformhight + 5,
          transform.position.z),
          Quaternion.Euler(0, transform.rotation.eulerAngles.y + PlatRot, 0));
        // Parented so the platform spins with the column.
        g.transform.parent = gameObject.transform;
        // Advances the ramp before the colour is handed to the new platform.
        changeMaterial();
        g.GetComponent<PlatformCreate>().SetMat(ObjectColor);
        Platformhight+=1; 
    }
    void CreateFinishPlatform() // SON PLATFORM
    {
        // Uses the same PlatformType index, so FinishPlatform must line up with Platforms. It
        // takes the next height slot without advancing it.
        GameObject g = Instantiate(FinishPlatform[PlatformType], 
            new Vector3(FinishPlatform[PlatformType].transform.position.x, Platformhight + 5,
            transform.position.z),
                Quaternion.Euler(0, transform.rotation.eulerAngles.y+ PlatRot, 0));
        g.transform.parent = gameObject.transform;
    }
    /// <summary>
    /// Moves every ramp one step and writes one of them into a single channel, chosen by Colorname
    /// and randomcolors. The other channels keep their values. After Platformcount steps A reaches
    /// 1, E 0, YA 1 and YE 0.5.
    /// </summary>
    void changeMaterial()
    {
        objectrgbA += objectcolorcount;  // 0 DAN BAŞLAR, HER PLATFORMDA 1.0F / PLATFORM SAYISI ARTAR
        objectrgbYA += objectcolorcount/2;
        objectrgbE -= objectcolorcount; // 1 DEN BAŞLAR, HER PLATFORMDA 1.0F / PLATFORM SAYISI AZALIR
        objectrgbYE -= objectcolorcount/2;

        if (Colorname=="Red")
        {
            if(randomcolors == 0)
             ObjectColor = new Vector4(ObjectColor.x, objectrgbA, ObjectColor.z, 1);
            else
            ObjectColor = new Vector4(ObjectColor.x,ObjectColor.y, objectrgbA, 1);
        }
        else if (Colorname == "Yellow")
        {
            if (randomcolors == 0)
            ObjectColor = new Vector4(objectrgbE,ObjectColor.y, ObjectColor.z, 1);
            else
            ObjectColor = new Vector4(ObjectColor.x , objectrgbE, ObjectColor.z, 1);
        }
        else if (Colorname == "Pink")
        {
            if (randomcolors == 0)
            ObjectColor = new Vector4(objectrgbYE , ObjectColor.y, ObjectColor.z, 1);
            else
            ObjectColor = new Vector4(ObjectColor.x, ObjectColor.y , objectrgbE, 1);

        }
        else if (Colorname == "NavyBlue")
        {
            if (randomcolors == 0)
            ObjectColor = new Vector4(objectrgbYA, ObjectColor.y, ObjectColor.z, 1);
            else
            ObjectColor = new Vector4(ObjectColor.x, objectrgbA , ObjectColor.z, 1);
        }
        else if (Colorname == "Blue")
        {
            if(randomcolors == 0)
            ObjectColor = new Vector4(ObjectColor.x, ObjectColor.y, objectrgbE , 1);
            else
            ObjectColor = new Vector4(ObjectColor.x , objectrgbYE, ObjectColor.z, 1);
        }
        else if (Colorname == "Green")
        {
            if (randomcolors == 0)
            ObjectColor = new Vector4(objectrgbA, ObjectColor.y, ObjectColor.z, 1);
            else
            ObjectColor = new Vector4(ObjectColor.x, ObjectColor.y , objectrgbA, 1);
        }
        
        // Every renderer sharing these materials takes this colour.
        ColoredMat.color = ObjectColor;
        FunnelColoredMat.color = ObjectColor;
        RocketMaterials.color = ObjectColor;
    }
    void selectColor()
    {
        randomcolors = Random.Range(0, 2);
        // Integer overload, so each channel is 0 or 1.
        ObjectColor.x = Random.Range(0, 2);
        ObjectColor.y = Random.Range(0, 2);

        // z is forced here so the base is never black or white. Each of the six combinations left
        // gets a name below.
        if (ObjectColor.x == 0 && ObjectColor.y == 0){
            ObjectColor.z = 1;
        }else if(ObjectColor.x == 1 && ObjectColor.y == 1 ){
            ObjectColor.z = 0;
        }else{
            ObjectColor.z = Random.Range(0, 2);
        }

        if (ObjectColor.x == 1 && ObjectColor.y == 0 && ObjectColor.z == 0){
            Colorname = "Red"; 
        }else if (ObjectColor.x == 1 && ObjectColor.y == 1 && ObjectColor.z == 0){
            Colorname = "Yellow";
        }
        else if (ObjectColor.x == 1 && ObjectColor.y == 0 && ObjectColor.z == 1){
            Colorname = "Pink";
        }
        else if (ObjectColor.x == 0 && ObjectColor.y == 0 && ObjectColor.z == 1){
            // Pure blue is shifted to x 0.5.
            ObjectColor.x = 0.5f;
            ObjectColor.y = 0;
            ObjectColor.z = 1;
            Colorname = "NavyBlue";
        }

        else if (ObjectColor.x == 0 && ObjectColor.y == 1 && ObjectColor.z == 1){

            Colorname = "Blue";
        }
        else if (ObjectColor.x == 0 && ObjectColor.y == 1 && ObjectColor.z == 0){

            Colorname = "Green";
        }
    }
}

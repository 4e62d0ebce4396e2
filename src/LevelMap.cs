/*
 * Draws a top-down map in a UI scroll view. Each frame it projects the player and a fixed set of
 * area and den objects from world x and z onto blip positions inside the Map rect. Start finds
 * those objects once by tag and exact name. Update then reads every one of them, so each must be
 * assigned before the first frame. The player arrow turns with the player's heading, and after
 * each enable the scroll view jumps once to the player's height on the map.
 */
using UnityEngine;
using UnityEngine.UI;

//Settings for the map
public class LevelMap : MonoBehaviour {

    /// <summary>
    /// Its position is the map origin: every blip position is an offset from it.
    /// </summary>
    public Transform TerrainObject;
    /// <summary>
    /// Reassigned by tag in Start and re-fetched in Update, so an inspector value does not last.
    /// </summary>
    public Transform Player;

    //scale default all the animals areas
    public Transform StagArea;
    public Transform EagleArea;
    public Transform CompArea;
    public Transform DimeArea;
    public Transform DiloArea;
    public Transform OviArea;
    public Transform ElephantArea;
    public Transform CrocoDileArea;

    //scale boar

    public Transform PachyArea;
    public Transform LeopardArea;

    //scale dino


    public Transform SpinosaurusArea;
    public Transform TriceptorArea;
    public Transform SeagullArea;
    public Transform RapArea;

    /// <summary>
    /// Start fills this from the object named PolarBearArea.
    /// </summary>
    public Transform BoarArea;
    /// <summary>
    /// Start fills this from the DenArea-tagged object named StartPosition, and Home3 from the one
    /// named DenArea4.
    /// </summary>
    public Transform Home1;
    public Transform TRexArea;
    public Transform Home3;

    /// <summary>
    /// Its rect width and height are the map's size in UI units, and every blip scales world
    /// offsets to them.
    /// </summary>
    public RectTransform Map;

    public RectTransform PlayerBlip;

    //DefaultMapIcons
    public RectTransform stagBlip;
    public RectTransform eagleBlip;
    public RectTransform CompBlip;
    public RectTransform DimeBlip;
    public RectTransform DiloBlip;
    public RectTransform OviBlip;
    public RectTransform ElephantBlip;
    public RectTransform CrocoDileBlip;

    //BoarMap
    public RectTransform PatchyBlip;
    public RectTransform LeopardBlip;
    public RectTransform BoarBlip;

    //DinoMap
    public RectTransform SpinosaurusBlip;
    public RectTransform SeagullBlip;
    public RectTransform TriceptorBlip;
    public RectTransform RapBlip;

    public RectTransform homeBlip1;

    public RectTransform TRexBlip;
    public RectTransform homeBlip3;

    /// <summary>
    /// These are scratch values reused for each blip in turn. yPosition holds the world z offset,
    /// because the map is viewed from above.
    /// </summary>
    float xPosition;
    float yPosition;

    /// <summary>
    /// These are the world extent that fills the whole Map rect. Start sets them to constants
    /// rather than reading them from the terrain.
    /// </summary>
    float terrainHeight;
    float terrainWidth;

    /// <summary>
    /// This flag is false until the first Update after an enable, and that is when the scroll view
    /// is moved to the player once.
    /// </summary>
    bool setPlayer;

    /// <summary>
    /// Start assigns each exact-name match to its field. Unmatched names are ignored, and a field
    /// with no match keeps its inspector value. Each area field must end up set one way or the
    /// other, because Update reads all of them every frame.
    /// </summary>
    void Start()
    {
        Player = GameObject.FindWithTag("Player").transform;


        GameObject[] areaObjects = GameObject.FindGameObjectsWithTag("Area");

        foreach (GameObject area in areaObjects)
        {            
            // Names are compared exactly and case-sensitively, so the crocodile area must be named
            // CROCODILEArea.
            switch (area.name)
            {
                case "StagArea":
                    StagArea = area.transform;
                    break;
                case "EagleArea":
                    EagleArea = area.transform;
                    break;
                case "CompArea":
                    CompArea = area.transform;
                    break;
                case "DimeArea":
                    DimeArea = area.transform;
                    break;
                case "DiloArea":
                    DiloArea = area.transform;
                    break;
                case "OviArea":
                    OviArea = area.transform;
                    break;
                case "ElephantArea":
                    ElephantArea = area.transform;
                    break;
                case "CROCODILEArea":
                    CrocoDileArea = area.transform;
                    break;
                case "PachyArea":
                    PachyArea = area.transform;
                    break;
                case "LeopardArea":
                    LeopardArea = area.transform;
                    break;
                case "SpinosaurusArea":
                    SpinosaurusArea = area.transform;
                    break;
                case "TriceptorArea":
                    TriceptorArea = area.transform;
                    break;
                case "SeagullArea":
                    SeagullArea = area.transform;
                    break;
                case "PolarBearArea":
                    BoarArea = area.transform;
                    break;
                case "RapArea":
                    RapArea= area.transform;
                    break;
                case "T-RexArea":
                    TRexArea = area.transform;
                    break;
            }
        }

        // Den locations carry their own tag, so the Area scan above does not see them.
        GameObject[] denAreaObjects = GameObject.FindGameObjectsWithTag("DenArea");

        foreach (GameObject denArea in denAreaObjects)
        {
            switch (denArea.name)
            {
                case "StartPosition":
                    Home1 = denArea.transform;
                    break;

                case "DenArea4":
                    Home3 = denArea.transform;
                    break;
            }
        }


        // Worked example: an object 300 units along x from TerrainObject on a 600-wide Map lands
        // 300 / 1200 * 600 = 150 units across.
        terrainHeight = 1200;
        terrainWidth = 1200;
      
    }

    /// <summary>
    /// OnEnable runs each time the map is enabled, so reopening the map scrolls it to the player
    /// again on the next frame.
    /// </summary>
    void OnEnable()
    {
        setPlayer = false;
    }


    // Update is called once per frame
    void Update()
    {

        //get player
        if (!Player)
        {
            //if new player is brought in find and update information to player object icon.
            Player = GameObject.FindWithTag("Player").transform;
        }

        //position of playr and terrain
        xPosition = Player.position.x - TerrainObject.position.x;
        yPosition = Player.position.z - TerrainObject.position.z;
        // Every blip below uses the same projection: the world x and z offsets from TerrainObject
        // are divided by the terrain extent and multiplied by the Map rect size. World height (y)
        // is dropped.
        PlayerBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        //player icon
        PlayerBlip.transform.GetChild(0).GetComponent<RectTransform>().localEulerAngles = new Vector3(0f, 0f, -Player.eulerAngles.y);
        // The arrow child is turned by the negated yaw because yaw turns clockwise seen from
        // above, while a positive UI z rotation turns counterclockwise. The blip itself stays
        // unrotated so only that child turns.
        PlayerBlip.localEulerAngles = Vector3.zero;

        //play stag icon
        xPosition = StagArea.position.x - TerrainObject.position.x;
        yPosition = StagArea.position.z - TerrainObject.position.z;

        stagBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        // Area blips are forced to zero local rotation every frame, which undoes any rotation set
        // on them elsewhere.
        stagBlip.localEulerAngles = Vector3.zero;


        //EagleArea
        xPosition = EagleArea.position.x - TerrainObject.position.x;
        yPosition = EagleArea.position.z - TerrainObject.position.z;

        eagleBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        eagleBlip.localEulerAngles = Vector3.zero;

        //CompArea
        xPosition = CompArea.position.x - TerrainObject.position.x;
        yPosition = CompArea.position.z - TerrainObject.position.z;

        CompBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        CompBlip.localEulerAngles = Vector3.zero;


        //DimeArea
        xPosition = DimeArea.position.x - TerrainObject.position.x;
        yPosition = DimeArea.position.z - TerrainObject.position.z;

        DimeBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        DimeBlip.localEulerAngles = Vector3.zero;

        //DiloArea
        xPosition = DiloArea.position.x - TerrainObject.position.x;
        yPosition = DiloArea.position.z - TerrainObject.position.z;

        DiloBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        DiloBlip.localEulerAngles = Vector3.zero;

        //OviArea
        xPosition = OviArea.position.x - TerrainObject.position.x;
        yPosition = OviArea.position.z - TerrainObject.position.z;

        OviBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        OviBlip.localEulerAngles = Vector3.zero;


        //ElephantArea
        xPosition = ElephantArea.position.x - TerrainObject.position.x;
        yPosition = ElephantArea.position.z - TerrainObject.position.z;

        ElephantBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        ElephantBlip.localEulerAngles = Vector3.zero;

        //CrocoDileArea
        xPosition = CrocoDileArea.position.x - TerrainObject.position.x;
        yPosition = CrocoDileArea.position.z - TerrainObject.position.z;

        CrocoDileBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        CrocoDileBlip.localEulerAngles = Vector3.zero;

        //BoarMap

        xPosition = PachyArea.position.x - TerrainObject.position.x;
        // PachyArea drives the blip field named PatchyBlip.
        yPosition = PachyArea.position.z - TerrainObject.position.z;

        PatchyBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        PatchyBlip.localEulerAngles = Vector3.zero;

        xPosition = LeopardArea.position.x - TerrainObject.position.x;
        yPosition = LeopardArea.position.z - TerrainObject.position.z;

        LeopardBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        LeopardBlip.localEulerAngles = Vector3.zero;

        xPosition = RapArea.position.x - TerrainObject.position.x;
        yPosition = RapArea.position.z - TerrainObject.position.z;

        RapBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        RapBlip.localEulerAngles = Vector3.zero;

        //Dino

        xPosition = SpinosaurusArea.position.x - TerrainObject.position.x;
        yPosition = SpinosaurusArea.position.z - TerrainObject.position.z;

        SpinosaurusBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        SpinosaurusBlip.localEulerAngles = Vector3.zero;

        xPosition = SeagullArea.position.x - TerrainObject.position.x;
        yPosition = SeagullArea.position.z - TerrainObject.position.z;

        SeagullBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        SeagullBlip.localEulerAngles = Vector3.zero;

        xPosition = TriceptorArea.position.x - TerrainObject.position.x;
        yPosition = TriceptorArea.position.z - TerrainObject.position.z;

        TriceptorBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        TriceptorBlip.localEulerAngles = Vector3.zero;



        // BoarArea holds the PolarBearArea object found in Start.
        xPosition = BoarArea.position.x - TerrainObject.position.x;
        yPosition = BoarArea.position.z - TerrainObject.position.z;

        BoarBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        BoarBlip.localEulerAngles = Vector3.zero;

        //HomeMap
        xPosition = Home1.position.x - TerrainObject.position.x;
        // Home1 is the StartPosition den.
        yPosition = Home1.position.z - TerrainObject.position.z;

        homeBlip1.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        homeBlip1.localEulerAngles = Vector3.zero;

        //TRex
        xPosition = TRexArea.position.x - TerrainObject.position.x;
        yPosition = TRexArea.position.z - TerrainObject.position.z;

        TRexBlip.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        TRexBlip.localEulerAngles = Vector3.zero;

        //HomeMap
        xPosition = Home3.position.x - TerrainObject.position.x;
        // Home3 is the DenArea4 den.
        yPosition = Home3.position.z - TerrainObject.position.z;

        homeBlip3.localPosition =
        new Vector3(
            (xPosition / terrainWidth) * Map.rect.width,
            (yPosition / terrainHeight) * Map.rect.height,
            0f);

        homeBlip3.localEulerAngles = Vector3.zero;

        //set the map position scroll bar based on player position
        if (!setPlayer)
        {
            // Fetching the player again here picks up one that appeared while the map was
            // disabled.
            Player = GameObject.FindWithTag("Player").transform;

            //set player position to the scroll bar for the map.
            Map.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = PlayerBlip.localPosition.y / Map.rect.height;

            // The scroll value set above is PlayerBlip y over Map height, which reduces to the
            // player's z offset over 1200; e.g. an offset of 300 gives 0.25 on the ScrollRect
            // scale of 0 at the bottom to 1 at the top. It must come after the player projection
            // in this frame. Setting the flag here limits the jump to once per enable, after which
            // the user scrolls freely.
            setPlayer = true;
        }

    }
}

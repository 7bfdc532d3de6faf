/*
 * Runs menus and saved state for an ant colony scene: it caches UI objects, applies the graphics
 * setting stored in PlayerPrefs, and either spawns a new colony or rebuilds one from a
 * comma-separated save file. Many handlers use references that Start caches, so Start must run
 * before them. When no save exists, loadsaved calls genertateAnt, which reads the size stored by
 * the colony size setters; when one exists, loadsaved runs read after a delay. Save writes one row
 * per tagged object plus a chamber row, a resource row and a player row, and read handles each row
 * on its own content, so row order does not matter.
 */
using UnityEngine;
using System.IO;
using System.Globalization;
using UnityEngine.UI;

public class Colony : MonoBehaviour
{

    /// <summary>
    /// Count of ants created by the spawn and restore methods; read resets it to 0 and Update
    /// displays it.
    /// </summary>
    public int NummberofAnts = 0;
    /// <summary>
    /// Target colony size; genertateAnt overwrites it from the colonysize preference.
    /// </summary>
    public int ants = 50;
    public int zugar = 0;
    public int protein = 0;
    /// <summary>
    /// Flipped between 0 and 1 by changepheromonvisibile; any nonzero value is treated as the 1
    /// state.
    /// </summary>
    public int pheromonvisible;
    private Vector3 FoodChamber;
    private Vector3 FoodChamberProtein;

    public float FouragierMin_X = 500.0f;
    public float FouragierMax_X = 1000.0f;
    public float FouragierMin_Y = 250.0f;
    public float FouragierMax_Y = 500.0f;

    public float NurseFouragierMin_X = 500.0f;
    public float NurseFouragierMin_Y = 40.0f;

    public float NurseFouragierMax_X = 900.0f;
    public float NurseFouragierMax_Y = 81.0f;

    /// <summary>
    /// Resource totals shown by Update, written to the colony_satus save row and restored from it
    /// by read.
    /// </summary>
    public float protien = 0;
    public float carbon = 0;

    private GameObject loadimage;

    private GameObject plants;
    private GameObject selector;

    private GameObject exitdialog;
    /// <summary>
    /// Running total of ants spawned by load, compared with ants to decide whether load spawns
    /// another batch.
    /// </summary>
    private int z = 0;
    /// <summary>
    /// Batch size for each caste, half the colony size.
    /// </summary>
    private int maxpart;

    private GameObject btn;
    private GameObject img;

    private GameObject camera;
    private GameObject guitexture;

    public int worker = 0;
    public int soldier = 0;

    /// <summary>
    /// Chamber flags. Start and read set entries 0 and 1 to true, and entries 2 to 9 are the eight
    /// values in the save file's boolean row.
    /// </summary>
    public bool[] kammer = new bool[10];

    /// <summary>
    /// Switches the state and updates the phinfoText label to match.
    /// </summary>
    public void changepheromonvisibile()
    {
        if (pheromonvisible == 0)
        {
            GameObject.Find("phinfoText").GetComponent<Text>().text = "unvisible trails";
            pheromonvisible = 1;
        }
        else {
            GameObject.Find("phinfoText").GetComponent<Text>().text = "visible trails";
            pheromonvisible =0;
        }
    }

    /// <summary>
    /// Returns the first direct child of this object with the given name, or null; only one level
    /// of children is searched.
    /// </summary>
    private GameObject FindChild(string pRoot, string pName)
    {
        Transform root = this.gameObject.GetComponent<Transform>();
        foreach (Transform child in root)
        {
            if (child.gameObject.name == pName)
            {
                return child.gameObject;
            }
        }
        return null;
    }
    /// <summary>
    /// Turns off shadow receiving and skinned motion vectors on the renderer of the child named
    /// Ant.
    /// </summary>
    private void lowgrafik(string name)
    {
        FindChild(name,"Ant").GetComponent<SkinnedMeshRenderer>().receiveShadows = false;
        FindChild(name,"Ant").GetComponent<SkinnedMeshRenderer>().skinnedMotionVectors = false;
    }
    /// <summary>
    /// Toggles the Canvas_Addants canvas and sets guitexture to the opposite state, so the texture
    /// is hidden while the panel shows; guitexture is assigned at the end of Start.
    /// </summary>
    public void setCanavasAddaAnt() {
        if (!GameObject.Find("Canvas_Addants").GetComponent<Canvas>().enabled) {
            GameObject.Find("Canvas_Addants").GetComponent<Canvas>().enabled = true;
            guitexture.SetActive(false);
            
           
            
        }else{
            GameObject.Find("Canvas_Addants").GetComponent<Canvas>().enabled = false;
            guitexture.SetActive(true);
        }
    }
  
    public void showdialog() {
        exitdialog.SetActive(true);
    }
    public void no()
    {
        exitdialog.SetActive(false);
    }
  
    void Start()
    {
        // Restores the graphics slider from the stored grafik value, or 0 when none is stored.
        GameObject.Find("Slider").GetComponent<Slider>().value = PlayerPrefs.GetInt("grafik", 0);
        // GameObject.Find returns only active objects, so these references are cached before the
        // objects are deactivated; a later Find would return null.
        img = GameObject.Find("Image_newant");
        btn = GameObject.Find("Button_newant");
        selector = GameObject.Find("Selector");
        plants = GameObject.Find("Plants");
        exitdialog = GameObject.Find("ExitDialog");
        exitdialog.SetActive(false);

        img.SetActive(false);
        btn.SetActive(false);
        
        // With no save file the menu offers a new game and hides the delete controls; with a save
        // file the colony size selector is hidden instead.
        if (!File.Exists(Application.persistentDataPath + "/savegame"))
        {
            GameObject.Find("TextBtn").GetComponent<Text>().text = "New Game";
            GameObject.Find("ButtonDelte").GetComponent<Image>().enabled = false;
            GameObject.Find("TextD").GetComponent<Text>().enabled = false;

        }
        else{
            selector.SetActive(false);
            GameObject.Find("Canvas_Select").GetComponent<Canvas>().enabled = false;
        }
        // Needs plants, which is assigned above.
        setBaseMapDist();

       
        GameObject.Find("Buttonother").GetComponent<Button>().enabled = false;
        GameObject.Find("Buttonother").GetComponent<Image>().enabled = false;
        
        
        // Cached before it is deactivated, for the same reason as the references above.
        loadimage = GameObject.Find("Loading");
        loadimage.SetActive(false);
        // Leaves chambers 0 and 1 true and all others false.
        for (int a = 0; a < kammer.Length; a++) {
            kammer[a] = false;
            if (a == 0 || a == 1)
            {
                kammer[a] = true;
            }
        }
        // Assigned last, so handlers that toggle guitexture need Start to have finished.
        guitexture = GameObject.Find("_TouchManagerGuiTexture");

    }
    /// <summary>
    /// Applies the grafik preference to view distances. Example: grafik 200 is at least 150, so the
    /// far clip plane is 400, tree billboards start at 100 and the terrain base map distance is
    /// 200; grafik 100 gives far clip 150 and billboards at 50.
    /// </summary>
    public void setBaseMapDist() {

        if (PlayerPrefs.GetInt("grafik", 0) >= 150)
        {
            GameObject.Find("Main Camera").GetComponent<Camera>().farClipPlane = 400;
           
            plants.SetActive(true);
            GameObject.Find("antterain").GetComponent<Terrain>().treeBillboardDistance = 100f;
            
        }
        else {
            plants.SetActive(true);
            GameObject.Find("antterain").GetComponent<Terrain>().treeBillboardDistance = 50f;
            GameObject.Find("Main Camera").GetComponent<Camera>().farClipPlane = 150;
        }
        if (PlayerPrefs.GetInt("grafik", 0) >= 290)
        {
            plants.SetActive(true);
        }
        GameObject.Find("antterain").GetComponent<Terrain>().basemapDistance = PlayerPrefs.GetInt("grafik", 0);
    }
    void restimag() {
        loadimage.SetActive(false);
    }
    /// <summary>
    /// Parameterless wrapper, because Invoke calls a method by name without arguments.
    /// </summary>
    public void startread(){
        read(Application.persistentDataPath + "/savegame");
    }
    /// <summary>
    /// With a save, shows the loading image, calls loadAd, hides the selector, schedules the
    /// loading image to hide after 12 s and schedules read after 0.3 s. Without a save, builds a
    /// new colony.
    /// </summary>
    public void loadsaved()
    {
        if (File.Exists(Application.persistentDataPath + "/savegame"))
        {
            loadimage.SetActive(true);
            GameObject.Find("Admanager").GetComponent<admanagerscript>().loadAd();
            selector.SetActive(false);
            Invoke("restimag", 12);

            GameObject.Find("Canvas_Select").GetComponent<Canvas>().enabled = false;
            Invoke("startread",0.3f);
            
            
        }
        if (!File.Exists(Application.persistentDataPath + "/savegame")) {
            genertateAnt();
            GameObject.Find("Canvas").GetComponent<Canvas>().enabled = true;

        }
       
    }
    /// <summary>
    /// Colony size setters store 100 for large, 40 for medium, 6 for small and 400 for extra large,
    /// saving each at once so genertateAnt can read it.
    /// </summary>
    public void colonylarge()
    {
        PlayerPrefs.SetInt("colonysize", 100);
        PlayerPrefs.Save();
    }
    public void colonymedium()
    {
        PlayerPrefs.SetInt("colonysize", 40);
        PlayerPrefs.Save();
    }
    public void colonysmall()
    {
        PlayerPrefs.SetInt("colonysize", 6);
        PlayerPrefs.Save();
    }
    public void colonyextralarge() {
        PlayerPrefs.SetInt("colonysize", 400);
        PlayerPrefs.Save();
    }
    public void showSelector() {
        selector.SetActive(true);

        GameObject.Find("Canvas_Select").GetComponent<Canvas>().enabled = true;
        GameObject.Find("Canvas").GetComponent<Canvas>().enabled = false;
        GameObject.Find("CanvasSize").GetComponent<Canvas>().enabled = false;
    }
    /// <summary>
    /// Spawns a new colony of the chosen size, 6 when none is stored, in two batches. Example: size
    /// 40 gives maxpart 20; load("soldier") sees z 0, spawns 20 and sets z to 20, then
    /// load("nurse") sees 20 &lt;= 40 and spawns 20 more, for 40 ants in all.
    /// </summary>
    public void genertateAnt(){
        selector.SetActive(false);
        GameObject.Find("Canvas").GetComponent<Canvas>().enabled = true;
        ants = PlayerPrefs.GetInt("colonysize", 6);
        maxpart = ants / 2;
        load("soldier");
        load("nurse");

        btn.SetActive(false);
        img.SetActive(false);
    }

    public void changeValue() {
        
    }
    /// <summary>
    /// Stores the slider as grafik and toggles CanvasMenu; setBaseMapDist applies the new value
    /// only when the menu closes.
    /// </summary>
    public void change() {
        int value = (int)GameObject.Find("Slider").GetComponent<Slider>().value;

        PlayerPrefs.SetInt("grafik", value);
        PlayerPrefs.Save();

        if (!GameObject.Find("CanvasMenu").GetComponent<Canvas>().enabled) { GameObject.Find("CanvasMenu").GetComponent<Canvas>().enabled = true;
            guitexture.SetActive(false);
        }
        else
        {
            guitexture.SetActive(true);
            GameObject.Find("CanvasMenu").GetComponent<Canvas>().enabled = false;
            setBaseMapDist();
        }
    }
    /// <summary>
    /// Deletes the save and puts the menu in the same state Start uses when no save exists.
    /// </summary>
    public void delete() {
        File.Delete(Application.persistentDataPath + "/savegame");
        GameObject.Find("TextBtn").GetComponent<Text>().text = "New Game";
        GameObject.Find("ButtonDelte").GetComponent<Image>().enabled = false;
        GameObject.Find("TextD").GetComponent<Text>().enabled = false;
    }
    /// <summary>
    /// Refreshes the counters every frame and mutes the soundtrack while the player's z position is
    /// below 0.
    /// </summary>
    void Update()
    {
        
        GameObject.Find("nrText").GetComponent<Text>().text = NummberofAnts.ToString()+" Spiders";
        GameObject.Find("Text_prot").GetComponent<Text>().text = "Protein: " + protien;
        GameObject.Find("Text_carbon").GetComponent<Text>().text = "Carbonhydrates: " + carbon;

        if (GameObject.Find("player").transform.position.z >= 0)
        {
            GameObject.Find("soundtrack").GetComponent<AudioSource>().mute = false;
            
        }

        else
        {
            GameObject.Find("soundtrack").GetComponent<AudioSource>().mute = true;
        }
        
    }
    public void closenewaNT() {
        btn.SetActive(false);
        img.SetActive(false);
    }
    /// <summary>
    /// Spawns one nurse from the antpre template 8 units in front of the player, counts it, and
    /// shows the new-ant panel that closenewaNT hides again.
    /// </summary>
    public void loadAnt() {

        GameObject ant = Instantiate(GameObject.Find("antpre"));
        ant.GetComponent<AntBrain>().antcaste = "nurse";
        ant.transform.position = GameObject.Find("player").transform.position + GameObject.Find("player").transform.forward * 8;
        NummberofAnts++;
        btn.SetActive(true);
        img.SetActive(true);

    }
    /// <summary>
    /// Same as loadAnt, but the new ant is a soldier.
    /// </summary>
    public void loadAntSoldier()
    {

        GameObject ant = Instantiate(GameObject.Find("antpre"));
        ant.GetComponent<AntBrain>().antcaste = "soldier";
        ant.transform.position = GameObject.Find("player").transform.position + GameObject.Find("player").transform.forward * 8;
        NummberofAnts++;
        btn.SetActive(true);
        img.SetActive(true);

    }
    /// <summary>
    /// Scatters 100 berry copies, then spawns one batch of maxpart ants of the given caste unless z
    /// has passed ants. Each berry gets whole-number x and z from 0 to 999 at height 30, and the
    /// colony's own transform is moved to each berry, so it ends at the last berry's position.
    /// </summary>
    void load(string caste)
    {
        for (int i = 0; i < 100; i++)
        {
            GameObject go = GameObject.Find("berry");

            Vector3 position = new Vector3(Random.Range(0, 1000), 30, Random.Range(0, 1000));
            transform.position = position;
            Instantiate(go, position, transform.rotation);

        }
        
        // Spawning stops once z exceeds ants; each batch adds maxpart to z.
        if (z <= ants) { 
            
            GameObject[] part = new GameObject[maxpart];
            for (int i = 0; i < maxpart; i++)
            {
                part[i] = Instantiate(GameObject.Find("antpre"));
                part[i].GetComponent<AntBrain>().antcaste =caste;

                // Starting spot for castes other than soldier and nurse.
                part[i].transform.position = this.transform.position;

                if (caste == "soldier")
                    {
                        // Soldiers are placed at height 3, with x between FouragierMin_X and
                        // FouragierMax_X and z between the two Y bounds.
                        part[i].transform.position = new Vector3(Random.Range(FouragierMin_X, FouragierMax_X), 3, Random.Range(FouragierMin_Y, FouragierMax_Y));
                    }

                if (caste == "nurse")
                    {
                        // Every nurse starts at the same fixed point.
                        part[i].transform.position = new Vector3(736, 6, 117);
                    }

                NummberofAnts++;
            }
            z += maxpart;
        }

    }

    /// <summary>
    /// Rebuilds the colony from a file written by Save, one comma-separated row at a time. A row
    /// that starts with True or False restores the chamber flags; colony_satus and player_pos rows
    /// restore the totals and the player position; every other row uses fields 1 to 3 as x, y and z
    /// and field 4 as the tag that decides what is created or moved.
    /// </summary>
    public void read(string path) {
        NummberofAnts = 0;
        using (StreamReader sr = new StreamReader(path))
        {
            // Sized to the file's line count so numb stays in range for every line the reader
            // returns.
            string[] lines = new string[File.ReadAllLines(path).Length];
            string line;
            int numb = 0;
            while ((line = sr.ReadLine()) != null)
            {
                lines[numb] = line;
                string[] items = lines[numb].Split(',');
                if (items[0] == "False" || items[0] == "True")
                {

                    kammer[0] = true;
                    kammer[1] = true;

                    // Fields 0 to 7 map to chambers 2 to 9; for example, a row starting True,False
                    // sets kammer[2] true and kammer[3] false.
                    for (int dex = 2; dex < kammer.Length; dex++)
                    {
                        
                        if (items[dex-2] == "True")
                        {
                            kammer[dex] = true;
                        }
                        else {
                            kammer[dex] = false;
                        }
                    }

                }
                else {

                    string castestring = string.Empty;
                    float position_x = 1;
                    float position_y = 1;
                    float position_z = 1;

                    // The status rows carry __ in later fields, which float.Parse would reject,
                    // and colony_satus has no field 5, so coordinates and field 5 are read only
                    // for object rows; the status rows keep the default 1s.
                    if (items[0] != "colony_satus" && items[0] != "player_pos") {
                        position_x = float.Parse(items[1], CultureInfo.InvariantCulture);
                        position_y = float.Parse(items[2], CultureInfo.InvariantCulture);
                        position_z = float.Parse(items[3], CultureInfo.InvariantCulture);
                        castestring = items[5];
                    }
                    // Every row needs a field 4; in the status rows it is __, which matches no
                    // tag.
                    if (items[4] == "ant") {
                        GameObject go = Instantiate(GameObject.Find("antpre"), new Vector3(position_x,position_y,position_z), transform.rotation);
                        go.GetComponent<AntBrain>().antcaste = castestring;

                        go.transform.position = new Vector3(678, 2.3f, 72);
                        NummberofAnts++;

                    }
                    // The queen is not created: the existing scene object is moved and its food is
                    // set from field 5.
                    if (items[4] == "queen")
                    {
                        GameObject.Find("queen").transform.position= new Vector3(position_x,position_y,position_z);
                        GameObject.Find("queen").GetComponent<queen_KI>().food = int.Parse(items[5]);

                        

                    }
                    // Eggs and larvae are copies of the scene objects named egg and larva, with
                    // prefab set to false on each copy.
                    if (items[4] == "egg")
                    {
                        GameObject go =    Instantiate(GameObject.Find("egg"),new Vector3(position_x,position_y,position_z), transform.rotation);
                        go.GetComponent<egg>().prefab = false;

                    }
                    if (items[4] == "larva")
                    {
                        GameObject go = Instantiate(GameObject.Find("larva"), new Vector3(position_x, position_y, position_z), transform.rotation);
                        
                        go.GetComponent<larvae>().prefab = false;
                        go.GetComponent<larvae>().protein = int.Parse(items[5]);
                    }
                    // Rocks are existing scene objects, found by their saved name and moved rather
                    // than copied.
                    if (items[4] == "rock")
                    {
                        GameObject.Find(items[0]).transform.position = new Vector3(position_x, position_y, position_z);

                    }
                    if (items[4] == "zuckercube")
                    {
                        GameObject go = Instantiate(GameObject.Find("zucarcube"), new Vector3(position_x, position_y, position_z), transform.rotation);

                    }
                    if (items[4] == "spidercube")
                    {
                        GameObject go = Instantiate(GameObject.Find("spiderobj"), new Vector3(position_x, position_y, position_z), transform.rotation);

                    }
                    // Field 1 is carbon and field 2 is protein, the order in which Save writes
                    // them.
                    if (items[0] == "colony_satus")
                    {
                        carbon = float.Parse(items[1], CultureInfo.InvariantCulture);
                        protien = float.Parse(items[2], CultureInfo.InvariantCulture);
                    }
                    if (items[0] == "player_pos")
                    {
                        GameObject.Find("player").transform.position = new Vector3(float.Parse(items[1], CultureInfo.InvariantCulture), float.Parse(items[2], CultureInfo.InvariantCulture), float.Parse(items[3], CultureInfo.InvariantCulture));

                    }
                                  


                }
                    
                numb++;
            }
            
            
        }
       

    }


    /// <summary>
    /// Overwrites the save file with one row for each object tagged ant, queen, egg, larva, rock,
    /// zuckercube or spidercube, written as name,x,y,z,tag and extra fields, then the chamber row,
    /// the colony_satus row and the player_pos row. Numbers use the invariant culture, so the
    /// decimal separator is a period and never a comma that would split a field.
    /// </summary>
    public void Save() {
           

        StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/savegame");
       
        GameObject[] ants = GameObject.FindGameObjectsWithTag("ant");
        for (int i = 0; i < ants.Length; i++)
        {
            // The template "antpre" that new ants are copied from is not one of the colony's ants.
            if (ants[i].name != "antpre")
                sw.WriteLine(ants[i].name + "," + ants[i].transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + ants[i].transform.position.y.ToString(CultureInfo.InvariantCulture) + "," + ants[i].transform.position.z.ToString(CultureInfo.InvariantCulture) + "," + ants[i].tag + "," + (ants[i].GetComponent<AntBrain>().antcaste));
        }

        GameObject[] queen = GameObject.FindGameObjectsWithTag("queen");
        for (int i = 0; i < queen.Length; i++)
        {
            // Fields 5 and 6 hold food and water; read uses only the food.
            sw.WriteLine( queen[i].name + "," +queen[i].transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + queen[i].transform.position.y.ToString(CultureInfo.InvariantCulture) + "," + queen[i].transform.position.z.ToString(CultureInfo.InvariantCulture) + "," + queen[i].tag + "," + queen[i].GetComponent<queen_KI>().food + "," +queen[i].GetComponent<queen_KI>().water);
        }

        GameObject[] egg = GameObject.FindGameObjectsWithTag("egg");
        for (int i = 0; i < egg.Length; i++)
        {
            sw.WriteLine( egg[i].name + "," +egg[i].transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + egg[i].transform.position.y.ToString(CultureInfo.InvariantCulture) + "," + egg[i].transform.position.z.ToString(CultureInfo.InvariantCulture) + "," + egg[i].tag + ",0");
        }
        GameObject[] larva = GameObject.FindGameObjectsWithTag("larva");
        for (int i = 0; i < larva.Length; i++)
        {
            sw.WriteLine( larva[i].name + "," +larva[i].transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + larva[i].transform.position.y.ToString(CultureInfo.InvariantCulture) + "," + larva[i].transform.position.z.ToString(CultureInfo.InvariantCulture) + "," + larva[i].tag + "," + larva[i].GetComponent<larvae>().protein + ",0");
        }
        GameObject[] rock = GameObject.FindGameObjectsWithTag("rock");
        for (int i = 0; i < rock.Length; i++)
        {
            sw.WriteLine( rock[i].name + "," +rock[i].transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + rock[i].transform.position.y.ToString(CultureInfo.InvariantCulture) + "," + rock[i].transform.position.z.ToString(CultureInfo.InvariantCulture) + "," + rock[i].tag + ",0");
        }

        GameObject[] zuckercube = GameObject.FindGameObjectsWithTag("zuckercube");
        for (int i = 0; i < zuckercube.Length; i++)
        {
            sw.WriteLine(zuckercube[i].name + "," + zuckercube[i].transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + zuckercube[i].transform.position.y.ToString(CultureInfo.InvariantCulture) + "," + zuckercube[i].transform.position.z.ToString(CultureInfo.InvariantCulture) + "," + zuckercube[i].tag + ",0");
        }

        GameObject[] spidercube = GameObject.FindGameObjectsWithTag("spidercube");
        for (int i = 0; i < spidercube.Length; i++)
        {
            sw.WriteLine(spidercube[i].name + "," + spidercube[i].transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + spidercube[i].transform.position.y.ToString(CultureInfo.InvariantCulture) + "," + spidercube[i].transform.position.z.ToString(CultureInfo.InvariantCulture) + "," + spidercube[i].tag + ",0");
        }
        // Eight bool strings for chambers 2 to 9; chambers 0 and 1 are not stored because read
        // sets them to true.
        sw.WriteLine(kammer[2]+","+kammer[3]+","+kammer[4]+","+kammer[5]+","+ kammer[6] + "," + kammer[7] + "," + kammer[8] + "," + kammer[9]);
        // The trailing __ fields give these rows the field 4 that read checks.
        sw.WriteLine("colony_satus," + carbon.ToString(CultureInfo.InvariantCulture) + "," + protien.ToString(CultureInfo.InvariantCulture) + ",__,__");
        sw.WriteLine("player_pos," + GameObject.Find("player").transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + GameObject.Find("player").transform.position.y.ToString(CultureInfo.InvariantCulture) + "," + GameObject.Find("player").transform.position.z.ToString(CultureInfo.InvariantCulture)+",__,__");

        sw.Flush();
        sw.Close();

    }
}

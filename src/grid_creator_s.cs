using System.Collections.Generic;
using UnityEngine;

public class grid_creator_s : MonoBehaviour
{
    /// <summary>
    /// release also gates get_path: with release false it returns an empty list, and with it true
    /// Update skips setup_mode entirely.
    /// </summary>
    [Header(">>>>>---RELEASE CHECKS")]
    //if release is true no cells are created, setup mode is off and "start_point" will be destroyed at start!
    public bool release = false;
    //colliders will be built at start if this is true, in any mode
    public bool build_colliders = false;
    //all collider's grids will be visible on the game if this is true 
    public bool show_colliders = false;


    [Header(">>>>>---GRID SETTINGS")]
    //cells size. Only square!!! May be x != y different!!!
    public float cell_size=0;
    //grid size in cells
    public int size_x=0;
    public int size_y=0;
    //cell's material transparency
    public float cell_alpha=0.4F;
    //transparency of grid_wall's materials
    public float collider_alpha=0.4F;
    //HEIGHT of grid_wall's. If zero - no visible walls (the collider's material transperency still actual!)  
    public float collider_height=1;
    //the setup camera shows the grid while this key is pressed
    public KeyCode setup_key=KeyCode.F8;
    //convert_array - store formation pattern to fill grid cells
    public Vector2[] convert_array=new Vector2[2000];
    //positions excluded from the grid
    private Vector2[] exclude=new Vector2[200];

    /// <summary>
    /// free_cell_count must be zeroed before grid_init because grid_init appends to free_cell_array
    /// from that count, and grid_init must run first because create_cells and create_colliders read
    /// the grid position and grid_array it sets.
    /// </summary>
    void Start()
    {
        //clearing of free_cell_count before grid calculations
        free_cell_count = 0;

        grid_init();

        if (!release)
        {
            create_cells();
        }
        else
        {
            // In release there are no cell objects and setup_mode no longer repositions
            // start_point, so the marker is removed.
            Destroy(start_point);
        }

        //in any mode possibility to create a collider's grid!
        if (build_colliders)
        {
            create_colliders();
        }

        //write fill_count and colliders_count in the console
        if (!release)
        {
            print(gameObject.name + ": Заполнено ячеек: " + fill_count + "; Создано коллайдеров: " + colliders_count);
        }

    }

    void Update()
    {
        if (!release)
        {
            setup_mode();
        }
    }

    //this function calculate the wave path on grid and return's Vector2(x,z) array
    public List<Vector2> get_path()
    {
        // Spreads a breadth-first wave from (object_x, object_y): each round enters the four
        // neighbours whose grid_array value is 0, marks them -1 so no cell is entered twice, and
        // stores the round number in grid_array_free. Once the target is entered, the path is
        // traced back from it through neighbours with lower wave numbers. Blocked cells (1) stop
        // the wave, so a blocked or unreachable target gives an empty list.
        List<Vector2> path = new List<Vector2>(); 
        if (release)
        {
            //return all grid array cells to 0
            for (i = 0; i < minus_one_count; i++)
            {
                grid_array[minus_one_x[i], minus_one_y[i]] = 0;
                grid_array_free[minus_one_x[i], minus_one_y[i]] = 0;
            }
            //clearing it
            minus_one_count = 0;
            //add first coordinates to array
            array_nb_x[0] = object_x;
            array_nb_y[0] = object_y;
            //and in it array
            nb_count = 1;
            // nb_count is the frontier size and wave_number the round. The start cell itself is
            // neither marked nor numbered, so a neighbour can enter it again in round 2.
            wave_number = 0;
            //becomes 1 when the wave reaches the target
            revers_wave = 0;


            // Each pass is one round: the frontier is copied to array_nb_x2/y2 and array_nb_x/y is
            // refilled with the newly entered cells, so the loop ends when a round enters nothing
            // new or the target is found. The frontier arrays hold 5000 cells.
            while (nb_count != 0)
            {
                wave_number++;
                //создаем временый массив в котором будут храниться данные ячеек, откуда распространяется волна
                for (i = 0; i < nb_count; i++)
                {
                    array_nb_x2[i] = array_nb_x[i];
                    array_nb_y2[i] = array_nb_y[i];
                }
                nb_count2 = nb_count;
                //очищаем массивы, откуда распространяется волна
                nb_count = 0;
                //циклически проходим по временному массиву
                for (i = 0; i < nb_count2; i++)
                {
                    // Neighbours outside the grid are skipped, so the wave stays inside it even
                    // where its edge has free cells.
                    if (array_nb_x2[i] + 1 < size_x && grid_array[array_nb_x2[i] + 1, array_nb_y2[i]] == 0)
                    {
                        // Each newly entered cell is marked -1, logged in minus_one_x/y for the
                        // reset at the next call, queued for the next round and given the round
                        // number as its distance from the start.
                        grid_array[array_nb_x2[i] + 1, array_nb_y2[i]] = -1;
                        minus_one_x[minus_one_count] = array_nb_x2[i] + 1;
                        minus_one_y[minus_one_count] = array_nb_y2[i];

                        array_nb_x[nb_count] = array_nb_x2[i] + 1;
                        array_nb_y[nb_count] = array_nb_y2[i];
                        grid_array_free[array_nb_x2[i] + 1, array_nb_y2[i]] = wave_number;

                        minus_one_count++;
                        nb_count++;
                        // Reaching the target only sets the flag; the check after the four
                        // neighbours ends both loops once this frontier cell is fully handled.
                        if (target_x == (array_nb_x2[i] + 1) && target_y == array_nb_y2[i])
                        {
                            revers_wave = 1;
                        }
                    }
                    if (array_nb_x2[i] > 0 && grid_array[array_nb_x2[i] - 1, array_nb_y2[i]] == 0)
                    {
                        grid_array[array_nb_x2[i] - 1, array_nb_y2[i]] = -1;
                        minus_one_x[minus_one_count] = array_nb_x2[i] - 1;
                        minus_one_y[minus_one_count] = array_nb_y2[i];

                        array_nb_x[nb_count] = array_nb_x2[i] - 1;
                        array_nb_y[nb_count] = array_nb_y2[i];
                        grid_array_free[array_nb_x2[i] - 1, array_nb_y2[i]] = wave_number;

                        minus_one_count++;
                        nb_count++;
                        if (target_x == (array_nb_x2[i] - 1) && target_y == array_nb_y2[i])
                        {
                            revers_wave = 1;
                        }
                    }
                    if (array_nb_y2[i] + 1 < size_y && grid_array[array_nb_x2[i], array_nb_y2[i] + 1] == 0)
                    {
                        grid_array[array_nb_x2[i], array_nb_y2[i] + 1] = -1;
                        minus_one_x[minus_one_count] = array_nb_x2[i];
                        minus_one_y[minus_one_count] = array_nb_y2[i] + 1;

                        array_nb_x[nb_count] = array_nb_x2[i];
                        array_nb_y[nb_count] = array_nb_y2[i] + 1;
                        grid_array_free[array_nb_x2[i], array_nb_y2[i] + 1] = wave_number;

                        minus_one_count++;
                        nb_count++;
                        if (target_x == (array_nb_x2[i]) && target_y == array_nb_y2[i] + 1)
                        {
                            revers_wave = 1;
                        }
                    }
                    if (array_nb_y2[i] > 0 && grid_array[array_nb_x2[i], array_nb_y2[i] - 1] == 0)
                    {
                        grid_array[array_nb_x2[i], array_nb_y2[i] - 1] = -1;
                        minus_one_x[minus_one_count] = array_nb_x2[i];
                        minus_one_y[minus_one_count] = array_nb_y2[i] - 1;

                        array_nb_x[nb_count] = array_nb_x2[i];
                        array_nb_y[nb_count] = array_nb_y2[i] - 1;
                        grid_array_free[array_nb_x2[i], array_nb_y2[i] - 1] = wave_number;

                        minus_one_count++;
                        nb_count++;
                        if (target_x == (array_nb_x2[i]) && target_y == array_nb_y2[i] - 1)
                        {
                            revers_wave = 1;
                        }
                    }
                    // nb_count = 0 ends the outer while, and i = nb_count2 makes the for loop fail
                    // its next test after i++.
                    if (revers_wave == 1)
                    {
                        nb_count = 0;
                        i = nb_count2;
                    }
                }
            }
                                     
            // The target's wave number equals wave_number. wave_q holds the lowest number seen so
            // far and only a strictly lower nonzero neighbour replaces it, so each step moves one
            // round closer to the start, and the loop makes one step per round. Example: a target
            // reached in round 4 yields target, target, then cells numbered 3, 2 and 1; the start
            // cell is not added.
            if (revers_wave == 1)
            {
                next_x = target_x;
                next_y = target_y;
                curr_x = 0;
                curr_y = 0;
                wave_q = wave_number;
                wave_random = 0;

                // Grid indices become world x and z at the cell centre. Example: object at x 10, z
                // 20, cell_size 2 and target (3, 4) gives (10 + 6 + 1, 20 + 8 + 1) = (17, 29).
                path.Add(new Vector2(transform.position.x + target_x * cell_size + cell_centr, transform.position.z + target_y * cell_size + cell_centr));
                            
                for (i = 0; i < wave_number; i++)
                {
                    path.Add(new Vector2(transform.position.x + next_x * cell_size + cell_centr, transform.position.z + next_y * cell_size + cell_centr));
                    // wave_random flips every step and swaps the check order (+x first or +y
                    // first). Because a later neighbour needs a strictly lower number to win, the
                    // first-checked of equally good neighbours is taken, so the path alternates
                    // axes where it can. The first step takes the else branch.
                    if (wave_random == 1)
                    {
                        wave_random = 0;
                        if ((grid_array_free[(int)next_x + 1, (int)next_y] < wave_q) && (grid_array_free[(int)next_x + 1, (int)next_y] != 0))
                        {
                            wave_q = grid_array_free[(int)next_x + 1, (int)next_y];
                            curr_x = next_x + 1;
                            curr_y = next_y;
                        }
                        if (next_x > 0 && (grid_array_free[(int)next_x - 1, (int)next_y] < wave_q) && (grid_array_free[(int)next_x - 1, (int)next_y] != 0))
                        {
                            wave_q = grid_array_free[(int)next_x - 1, (int)next_y];
                            curr_x = next_x - 1;
                            curr_y = next_y;
                        }
                        if (next_y > 0 && (grid_array_free[(int)next_x, (int)next_y - 1] < wave_q) && (grid_array_free[(int)next_x, (int)next_y - 1] != 0))
                        {
                            wave_q = grid_array_free[(int)next_x, (int)next_y - 1];
                            curr_x = next_x;
                            curr_y = next_y - 1;
                        }
                        if ((grid_array_free[(int)next_x, (int)next_y + 1] < wave_q) && (grid_array_free[(int)next_x, (int)next_y + 1] != 0))
                        {
                            wave_q = grid_array_free[(int)next_x, (int)next_y + 1];
                            curr_x = next_x;
                            curr_y = next_y + 1;
                        }

                    }
                    else
                    {
                        wave_random = 1;
                        if ((grid_array_free[(int)next_x, (int)next_y + 1] < wave_q) && (grid_array_free[(int)next_x, (int)next_y + 1] != 0))
                        {
                            wave_q = grid_array_free[(int)next_x, (int)next_y + 1];
                            curr_x = next_x;
                            curr_y = next_y + 1;
                        }
                        if (next_y > 0 && (grid_array_free[(int)next_x, (int)next_y - 1] < wave_q) && (grid_array_free[(int)next_x, (int)next_y - 1] != 0))
                        {
                            wave_q = grid_array_free[(int)next_x, (int)next_y - 1];
                            curr_x = next_x;
                            curr_y = next_y - 1;
                        }
                        if ((grid_array_free[(int)next_x + 1, (int)next_y] < wave_q) && (grid_array_free[(int)next_x + 1, (int)next_y] != 0))
                        {
                            wave_q = grid_array_free[(int)next_x + 1, (int)next_y];
                            curr_x = next_x + 1;
                            curr_y = next_y;
                        }
                        if (next_x > 0 && (grid_array_free[(int)next_x - 1, (int)next_y] < wave_q) && (grid_array_free[(int)next_x - 1, (int)next_y] != 0))
                        {
                            wave_q = grid_array_free[(int)next_x - 1, (int)next_y];
                            curr_x = next_x - 1;
                            curr_y = next_y;
                        }
                    }
                    next_x = curr_x;
                    next_y = curr_y;
                }
            }                      
        }
        // Empty when release is false or when the target was not reached.
        return path;
    }


    //making colliders
    void create_colliders()
    {
        // Merges blocked cells into collider objects in two passes. This pass walks each column
        // along y, and each run of two or more blocked cells becomes one my_collider instance at
        // the run's first cell, scaled along z by the run length. A run of one is destroyed again
        // and handed to the second pass through grid_array_hor. The scans go one cell past the
        // grid so the cell after the last one can end a run.
        for (i = 0; i < size_x; i++)

        {
            collider_length = 0;
            my_coll = null;
            for (i2 = 0; i2 < size_y + 1; i2++)
            {
                if (grid_array[i, i2] == 1)
                {
                    // Each blocked cell is marked in grid_array_hor, but the run's first cell is
                    // cleared again when its collider is made. Example: blocked y 2 to 5 in column
                    // 3 gives one collider at (3, 2) with z scale 4 * cell_size / 10.
                    grid_array_hor[i, i2] = 1;
                    collider_length++;
                    if (my_coll == null)
                    {
                        grid_array_hor[i, i2] = 0;
                        my_coll = Instantiate(my_collider, new Vector3(transform.position.x + i * cell_size, collider_y, transform.position.z + i2 * cell_size), Quaternion.Euler(0, 0, 0));
                        my_coll.transform.parent = colliders.transform;
                        colliders_count++;
                    }
                    // The scale is rewritten on every cell of the run, so the last write holds the
                    // full length.
                    my_coll.transform.localScale = new Vector3(cell_size / 10, collider_height, cell_size / 10 * collider_length);
                }
                else
                {
                    // i2 is the first cell after the run, so i2 - i3 for i3 below collider_length
                    // clears that cell and every run cell except the first, which was cleared when
                    // the collider was made.
                    for (i3 = 0; i3 < collider_length; i3++)
                    {
                        grid_array_hor[i, i2 - i3] = 0;
                    }
                    // A single blocked cell loses its collider here and is marked in
                    // grid_array_hor, so the second pass can join it with single cells in
                    // neighbouring columns.
                    if (collider_length == 1)
                    {
                        Destroy(my_coll);
                        colliders_count--;
                        grid_array_hor[i, i2 - 1] = 1;
                    }
                    collider_length = 0;
                    my_coll = null;
                }
            }
        }

        // Walks each row along x over grid_array_hor and turns each run of marked cells, a run of
        // one included, into a collider scaled along x. Example: lone blocked cells at (4, 8), (5,
        // 8) and (6, 8) become one collider at (4, 8) with x scale 3 * cell_size / 10.
        for (i2 = 0; i2 < size_y; i2++)
        {
            collider_length = 0;
            my_coll = null;
            for (i = 0; i < size_x + 1; i++)
            {
                if (grid_array_hor[i, i2] == 1)
                {
                    collider_length++;
                    if (my_coll == null)
                    {
                        my_coll = Instantiate(my_collider, new Vector3(transform.position.x + i * cell_size, collider_y, transform.position.z + i2 * cell_size), Quaternion.Euler(0, 0, 0));
                        my_coll.transform.parent = colliders.transform;
                        colliders_count++;
                    }
                    my_coll.transform.localScale = new Vector3(cell_size / 10 * collider_length, collider_height, cell_size / 10);
                }
                else
                {
                    collider_length = 0;
                    my_coll = null;
                }
            }
        }
        // Colliders are found by the pps_collider tag, and each object found needs a Renderer
        // component.
        if (show_colliders)
        {
            GameObject[] g;
            g = GameObject.FindGameObjectsWithTag("pps_collider");
            for (i = 0; i < g.Length; i++)
            {
                Renderer r;
                r = g[i].GetComponent("Renderer") as Renderer;
                r.enabled = true;
            }
        }       
    }
    //making grid cells
    void create_cells()
    {
        // Places one grid_cell instance per cell at whole multiples of cell_size from the grid
        // origin, with no half-cell offset, and scales it by cell_size / 10. It passes the cell's
        // indices, this component and cell_alpha through its cell_s component, so the prefab must
        // carry cell_s.
        for (i = 0; i < size_x; i++)
        {
            for (i2 = 0; i2 < size_y; i2++)
            {
                cell_s = Instantiate(grid_cell, new Vector3(transform.position.x + i * cell_size, transform.position.y, transform.position.z + i2 * cell_size), Quaternion.Euler(0, 0, 0)).GetComponent("cell_s") as cell_s;
                cell_s.transform.localScale = new Vector3(cell_size / 10, 1, cell_size / 10);
                cell_s.pos_x = i;
                cell_s.pos_y = i2;
                cell_s.grid_creator_s = this;
                cell_s.alpha = cell_alpha;
                cell_s.transform.parent = this.transform;
            }
        }
    }

    /// <summary>
    /// Runs every frame outside release and applies inspector edits live, reading and writing the
    /// same fields Start used.
    /// </summary>
    void setup_mode()
    {
        //maximum array size is 200 * 200
        if (size_x > 199)
        {
            // The clamp stops at 199, not 200, because create_colliders and the wall builder read
            // one index past size_x or size_y, and that index must still fit in the 200-wide
            // arrays.
            size_x = 199;
        }
        if (size_y > 199)
        {
            size_y = 199;
        }

        // Setting the position every frame lets grid_coord move the grid live, while start_point
        // marks where the grid stood at Start.
        transform.position = start_pos + grid_coord;
        start_point.transform.position = start_pos;

        //transparency must be beetwen 0 - 1
        if (cell_alpha < 0)
        {
            cell_alpha = 0;
        }
        if (cell_alpha > 1)
        {
            cell_alpha = 1;
        }
        if (collider_alpha < 0)
        {
            collider_alpha = 0;
        }
        if (collider_alpha > 1)
        {
            collider_alpha = 1;
        }

        
        // On the first held frame every camera found is disabled and pps_camera is instantiated
        // with orthographic size 8. Each frame it looks straight down from 10 units above the grid
        // centre. If the grid origin lies left of the view or the far z edge lies above it, the
        // size grows by 20, once per frame until both fit.
        if (Input.GetKey(setup_key))
        {
            Vector3 temp_view = Vector3.zero;
            if (my_pps_camera == null)
            {
                all_camera = FindObjectsOfType<Camera>();
                for (i = 0; i < all_camera.Length; i++)
                {
                    all_camera[i].GetComponent<Camera>().enabled = false;
                }
                my_pps_camera = Instantiate(pps_camera, Vector3.zero, Quaternion.identity);
                my_pps_camera.GetComponent<Camera>().orthographicSize = 8;
            }
            my_pps_camera.transform.rotation = Quaternion.Euler(90, 0, 0);
            my_pps_camera.transform.position = new Vector3(transform.position.x + cell_size * size_x / 2, transform.position.y + 10, transform.position.z + cell_size * size_y / 2);
            my_pps_camera.GetComponent<Camera>().orthographic = true;
            temp_view.x = my_pps_camera.GetComponent<Camera>().WorldToViewportPoint(transform.position).x;
            temp_view.y = my_pps_camera.GetComponent<Camera>().WorldToViewportPoint(new Vector3(transform.position.x, transform.position.y, transform.position.z + cell_size * size_y)).y;
            if (temp_view.x < 0 || temp_view.y > 1)
            {
                my_pps_camera.GetComponent<Camera>().orthographicSize += 20;
            }
        }
        else if (my_pps_camera != null)
        {
            // Runs on the frame the key is released; Unity treats the destroyed object as null
            // from the next frame, so the branch does not repeat. Only cameras recorded in
            // all_camera are turned back on.
            Destroy(my_pps_camera);
                for (i = 0; i < all_camera.Length; i++)
                {
                    all_camera[i].GetComponent<Camera>().enabled = true;
                }
        }

        //calculate filled cells count
        fill_count = 0;
        // convert_array is rebuilt from grid_array every frame, and grid_init reads it back at
        // start. It grows to hold every cell of the grid.
        if (convert_array.Length < size_x * size_y) convert_array = new Vector2[size_x * size_y];
        // Only cells equal to 1 are stored, column by column with x outer and y inner.
        for (i = 0; i < size_x; i++)
        {
            for (i2 = 0; i2 < size_y; i2++)
            {
                if (grid_array[i, i2] == 1)
                {
                    convert_array[fill_count] = new Vector2(i, i2);
                    fill_count++;
                }
            }
        }

        //change colliders alpha and redraw thier
        GameObject[] w;
        // Every frame each pps_collider object is shown and recoloured with collider_alpha, and
        // its parent is moved to collider_y and given collider_height as y scale, so each tagged
        // object must have a parent. Reading material gives each renderer its own material copy.
        w = GameObject.FindGameObjectsWithTag("pps_collider");
        for (i = 0; i < w.Length; i++)
        {
            w[i].GetComponent<Renderer>().enabled = true;
            w[i].GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, collider_alpha));
            w[i].transform.parent.position = new Vector3(w[i].transform.parent.position.x, collider_y, w[i].transform.parent.position.z);
            w[i].transform.parent.localScale = new Vector3(w[i].transform.parent.localScale.x, collider_height, w[i].transform.parent.localScale.z);
        }

        //redraw all cells if size or cell parameters is changed
        if (pre_cell_size != cell_size || pre_size_x != size_x || pre_size_y != size_y)
        {
            // pre_cell_size, pre_size_x and pre_size_y start at 0, so unless all three settings
            // are 0, the first setup frame also rebuilds the cells create_cells made in Start. Old
            // cells are found by the name Unity gives clones, so the prefab must be named
            // grid_cell.
            all_cells = gameObject.GetComponentsInChildren<Transform>();
            for (i = 0; i < all_cells.Length; i++)
            {
                if (all_cells[i].gameObject.name == "grid_cell(Clone)")
                {
                    Destroy(all_cells[i].gameObject);
                }
            }
            for (i = 0; i < size_x; i++)
            {
                for (i2 = 0; i2 < size_y; i2++)
                {
                    cell_s = Instantiate(grid_cell, new Vector3(transform.position.x + i * cell_size, transform.position.y, transform.position.z + i2 * cell_size), Quaternion.Euler(0, 0, 0)).GetComponent("cell_s") as cell_s;
                    cell_s.transform.localScale = new Vector3(cell_size / 10, 1, cell_size / 10);
                    cell_s.pos_x = i;
                    cell_s.pos_y = i2;
                    cell_s.grid_creator_s = this;
                    cell_s.alpha = cell_alpha;
                    cell_s.transform.parent = this.transform;
                }
            }                                
            //assign again
            pre_cell_size=cell_size;
            pre_size_x=size_x;
            pre_size_y=size_y;
        }
        // pre_cell_alpha is set in grid_init, so this fires only after cell_alpha is edited.
        // SendMessage by default expects a redraw_cell receiver on each cell.
        if (pre_cell_alpha != cell_alpha)
        {
            all_cells = gameObject.GetComponentsInChildren<Transform>();
            for (i = 0; i < all_cells.Length; i++)
            {
                if (all_cells[i].gameObject.name == "grid_cell(Clone)")
                {
                    all_cells[i].gameObject.SendMessage("redraw_cell");
                }
            }
            pre_cell_alpha = cell_alpha;
        }

        // The four flags act as buttons. boolean_rel adds one per set flag, then one more, and
        // once it passes 2 the flags reset. With only create_walls set, frame one gives 1 then 2
        // and walls are built. Frame two gives 3 then 4, so the flags clear before the wall check
        // and walls are built exactly once.
        if (auto_border)boolean_rel++;
        if (fill_by_colliders)boolean_rel++;
        if (clear_all)boolean_rel++;
        if (create_walls) boolean_rel++;

        if (boolean_rel>0)
        {
            boolean_rel++;
            if (boolean_rel>2)
            {
                boolean_rel = 0;
                auto_border = false;
                clear_all = false;
                create_walls = false;
                // fill_by_colliders is not cleared here. It starts the fill on the first reset and
                // keeps feeding boolean_rel, so updater climbs every second frame until the fill
                // clears it. auto_border and clear_all are only counted and cleared in this class.
                if (fill_by_colliders && start_filling==0)
                {
                    start_filling = 1;
                    fill_step = 0;
                }
                updater++;
            }
        }
        // Replaces all walls. Every child of walls_set is destroyed; the loop skips walls_set
        // itself, which GetComponentsInChildren also returns. Then each free cell gets one wall
        // per blocked side, placed at its centre and turned by side: +x 270, -x 90, +y 180, -y 0
        // degrees. A free cell blocked on all four sides gets four walls.
        if (create_walls)
        {
            print("creating walls started");
            cr_walls.Clear();

            Transform[] generatedWall;
            generatedWall = walls_set.GetComponentsInChildren<Transform>();
            // This i is a local that hides the shared field for this loop only; the loops below
            // use the field again.
            for (int i = 0; i < generatedWall.Length; i++)
            {
                if (generatedWall[i].gameObject != walls_set)
                {
                    Destroy(generatedWall[i].gameObject);
                }
            }

            GameObject temp;
            for(i=0;i<size_x;i++)
            {
                for( i2=0;i2<size_y;i2++)
                {
                    if (grid_array[i, i2] == 0)
                    {
                        if (grid_array[i + 1, i2] == 1)
                        {
                            Vector3 gridPosition = new Vector3(transform.position.x + (i * cell_size) + cell_centr, transform.position.y, transform.position.z + (i2 * cell_size) + cell_centr);
                            temp = Instantiate(wall, gridPosition, Quaternion.Euler(0, 270, 0));
                            temp.tag = "tag_pps_wall";
                            temp.transform.parent = walls_set.transform;
                            cr_walls.Add(temp);
                        }
                        if (i > 0 && grid_array[i - 1, i2] == 1)
                        {
                            Vector3 gridPosition = new Vector3(transform.position.x + (i * cell_size) + cell_centr, transform.position.y, transform.position.z + (i2 * cell_size) + cell_centr);
                            temp = Instantiate(wall, gridPosition, Quaternion.Euler(0, 90, 0));
                            temp.tag = "tag_pps_wall";
                            temp.transform.parent = walls_set.transform;
                            cr_walls.Add(temp);
                        }
                        if (grid_array[i, i2 + 1] == 1)
                        {
                            Vector3 gridPosition = new Vector3(transform.position.x + (i * cell_size) + cell_centr, transform.position.y, transform.position.z + (i2 * cell_size) + cell_centr);
                            temp = Instantiate(wall, gridPosition, Quaternion.Euler(0, 180, 0));
                            temp.tag = "tag_pps_wall";
                            temp.transform.parent = walls_set.transform;
                            cr_walls.Add(temp);
                        }
                        if (i2 > 0 && grid_array[i, i2 - 1] == 1)
                        {
                            Vector3 gridPosition = new Vector3(transform.position.x + (i * cell_size) + cell_centr, transform.position.y, transform.position.z + (i2 * cell_size) + cell_centr);
                            temp = Instantiate(wall, gridPosition, Quaternion.Euler(0, 0, 0));
                            temp.tag = "tag_pps_wall";
                            temp.transform.parent = walls_set.transform;
                            cr_walls.Add(temp);
                        }

                    }
                }
            }
            
        }

        // The sweep sets grid_coord.y to the step, 0 to 99, and the position step applies it on
        // the next frame. After 100 frames it clears fill_by_colliders and leaves grid_coord.y at
        // 99.
        if (start_filling == 1)
        {
            grid_coord.y = fill_step;
            fill_step++;
            if (fill_step == 100)
            {
                fill_by_colliders = false;
                start_filling = 0;
                print("filling complete");
            }
        }

    }
    //this function return random free cells coordinates => Vector2 (x,z)
    public Vector2 get_free_coord()
    {
        Vector2 temp_coord;
        // This picks an index from 0 to free_cell_count - 1; a Random.value of exactly 0 gives 0.
        // With no free cell it reads the empty slot 0.
        int temp_number = Mathf.Max(0, (int)(Mathf.Ceil((Random.value * free_cell_count) - 1)));
        // Example: free_cell_count 10 with Random.value 0.55 gives Ceil(5.5 - 1) = 5, so index 5,
        // and a value of 1.0 gives index 9. The list is the one grid_init built at Start, so cells
        // blocked later can still be returned.
        temp_coord = new Vector2(transform.position.x + free_cell_array[temp_number].x * cell_size + cell_centr, transform.position.z + free_cell_array[temp_number].y * cell_size + cell_centr);
        return temp_coord;
    }
    //generate 2d float and int arryas
    void grid_init()
    {
        // Rebuilds grid_array from the first fill_count entries of convert_array; grid_array
        // starts all 0, so only stored cells become blocked. It then lists every cell still 0 in
        // free_cell_array, column by column. centr is the grid centre at y 0, and cell_centr is
        // the half-cell offset added to reach cell centres; for example, cell_size 2 gives 1.
        start_pos = transform.position;
        transform.position = start_pos + grid_coord;
        for (i = 0; i < fill_count; i++)
        {
            grid_array[(int)convert_array[i].x, (int)convert_array[i].y] = 1;
        }
        for (i = 0; i < size_x; i++)
        {
            for (i2 = 0; i2 < size_y; i2++)
            {
                if (grid_array[i, i2] == 0)
                {
                    free_cell_array[free_cell_count] = new Vector2(i, i2);
                    free_cell_count++;
                }
            }
        }
        centr = new Vector3(transform.position.x + size_x * cell_size / 2, 0, transform.position.z + size_y * cell_size / 2);
        cell_centr=cell_size / 2;
        pre_cell_alpha = cell_alpha;
    }

    /// <summary>
    /// Shared loop counters used by most methods, so a method must not call another that uses them
    /// from inside its own loops.
    /// </summary>
    private int i;
    private int i2;
    private int i3;
    private int j;
    private GameObject current_plane;
    private cell_s cell_s;
    private string for_print;
    /// <summary>
    /// nb_count is the size of the frontier being built; nb_count2 is the size of the copy being
    /// expanded.
    /// </summary>
    private int nb_count;
    private int nb_count2;

    /// <summary>
    /// 0 free, 1 blocked, -1 entered by the latest get_path; fixed at 200 by 200 whatever size_x
    /// and size_y are.
    /// </summary>
    public int[,] grid_array = new int[200, 200];
    /// <summary>
    /// Round in which get_path entered each cell, or 0 if it was not entered; the backtrace reads
    /// it.
    /// </summary>
    int[,] grid_array_free = new int[200, 200];
    /// <summary>
    /// Frontier of the next round; the arrays ending in 2 hold the round being expanded.
    /// </summary>
    int[] array_nb_x = new int[5000];
    int[] array_nb_y = new int[5000];
    int[] array_nb_x2 = new int[5000];
    int[] array_nb_y2 = new int[5000];
    int wave_number;
    /// <summary>
    /// Set to 1 once the current search reaches the target.
    /// </summary>
    int revers_wave;
    /// <summary>
    /// Backtrace cursor (next) and chosen step (curr), stored as floats and cast back to indices.
    /// </summary>
    float next_x;
    float next_y;
    float curr_x;
    float curr_y;
    int wave_random;

    /// <summary>
    /// Grid indices of the path start and goal, set by callers before get_path; they must lie
    /// inside the grid.
    /// </summary>
    [HideInInspector]
    public int object_x;
    [HideInInspector]
    public int object_y;
    [HideInInspector]
    public int target_x;
    [HideInInspector]
    public int target_y;
    /// <summary>
    /// Lowest wave number found so far during the backtrace.
    /// </summary>
    private int wave_q;
    private GameObject test_obj;
    /// <summary>
    /// World y at which colliders are placed and, in setup, kept.
    /// </summary>
    public float collider_y;
    /// <summary>
    /// Offset of the grid from its Start position; setup_mode applies it live, and the fill sweep
    /// drives its y.
    /// </summary>
    public Vector3 grid_coord;


    //the booleans below work as buttons in the inspector

    //time-uis-like button for generate border 
    [Header(">>>>>---HELP BUTTONS")]
    public bool auto_border;
    //time-uis-like button for fill all grid with colliders
    public bool fill_by_colliders;
    //time-uis-like button for clear all the gird
    public bool clear_all;
    //time-uis-like button for create a walls after update script grid
    public bool create_walls;


    [Header(">>>>>---CONTROL VARIABLES")]
    //show filled cells count
    public int fill_count;
    //just camera
    public GameObject pps_camera;
    //link to grid rendering camera
    private GameObject my_pps_camera;
    //grid center position
    [HideInInspector]
    public Vector3 centr;
    /// <summary>
    /// Length of the current run of blocked cells, counted in cells.
    /// </summary>
    private float collider_length;
    //prefab's for svisible grid (one is through the whole script)
    public GameObject my_collider;
    private GameObject my_coll;
    /// <summary>
    /// Raised as colliders are made and lowered when single-cell ones are destroyed.
    /// </summary>
    private int colliders_count;
    private int exclude_count;
    /// <summary>
    /// grid_cell needs a cell_s component; colliders parents the generated colliders; start_point
    /// marks the grid's Start position.
    /// </summary>
    public GameObject grid_cell;
    public GameObject start_point;
    public GameObject colliders;
    //start position of the grid
    Vector3 start_pos;

    private float pre_cell_size;
    private float pre_size_x;
    private float pre_size_y;
    /// <summary>
    /// Cells marked -1 by get_path, kept so the next call can reset them.
    /// </summary>
    int[] minus_one_x = new int[50000];
    int[] minus_one_y = new int[50000];
    /// <summary>
    /// Free cells in grid indices, filled by grid_init; get_free_coord picks from its first
    /// free_cell_count entries.
    /// </summary>
    [HideInInspector]
    public Vector2[] free_cell_array = new Vector2[50000];
    private int minus_one_count;
    [HideInInspector]
    public float cell_centr;
    private float pre_cell_alpha;
    Component[] all_cells;
    Camera[] all_camera;
    /// <summary>
    /// Counts toward the two-frame reset of the help button flags.
    /// </summary>
    private int boolean_rel;
    [HideInInspector]
    public int updater;
    //how much is a free cells (ready to free movement)
    [HideInInspector]
    public int free_cell_count;
    /// <summary>
    /// fill_step is the sweep's frame index, 0 to 99; start_filling is 1 while the sweep runs.
    /// </summary>
    int fill_step;
    int start_filling;


    /// <summary>
    /// Blocked cells left for the x-direction pass of create_colliders.
    /// </summary>
    public int[,] grid_array_hor = new int[200, 200];


    
    /// <summary>
    /// wall is instantiated once per blocked side by the wall builder; walls_set parents the walls
    /// and is cleared before each build, and cr_walls lists the latest build.
    /// </summary>
    public GameObject wall;
    public GameObject walls_set;
    
    List<GameObject> cr_walls = new List<GameObject>();
}

/// <summary>
/// On Start, logs the local user's Steam persona name only when SteamManager reports that Steam is
/// initialized; otherwise it does nothing.
/// </summary>
public class SteamScript : MonoBehaviour {
    void Start () {
        if(SteamManager.Initialized)
        {
            string name = Steamworks.SteamFriends.GetPersonaName();
            Debug.Log(name);
        }
    }
}

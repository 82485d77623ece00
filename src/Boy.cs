/*
 * Runs a timed recycling mini-game: the player clicks grid destinations for a walking boy, then
 * clicks litter or fixed boxes to queue an action for when he arrives. Litter appears at random in
 * eight fixed slots, goes into a bag of up to six items, is scored at the matching deposit box and
 * is banked at the phone booth. Update counts down the round, builds the clock text, moves the boy
 * and spawns litter, and Draw renders the scene from the same fields. Two queues are shared:
 * clicked map nodes waiting to become routes, and paired action queues whose heads fire after
 * enough finished routes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace RecycleFamily
{
    /// <summary>
    /// Build with the owning game, then call Initialize and LoadContent before any Update or Draw:
    /// those two create the boxes, the eight litter slots, the pathfinder, the textures, the sounds
    /// and the particle engine that the per-frame methods use without null checks.
    /// </summary>
    public class Boy
    {
       
        protected Game game;

        #region Phone Particle Engine
        /// <summary>
        /// Updated on every frame but drawn only while phoneCallNeeded is set, so its particles
        /// keep moving while it is hidden.
        /// </summary>
        public ParticleEngine phoneParticleEngine;
        #endregion

        #region Boy material and bag structures

        /// <summary>
        /// The bag is three parallel lists: materials and textures grow together when litter is
        /// picked up, and Draw pairs item i with slot rectangle i, so the slot list needs at least
        /// as many entries as the bag can hold.
        /// </summary>
        public List<Material> boyBag;
        public List<Texture2D> boyBagTextures;
        public List<Rectangle> boyBagBounds;

        #endregion

        #region Boy Movement Variables

        /// <summary>
        /// Set once for each path segment from the sign of the step between two nodes; BoyBehavior
        /// reads it on later calls to know which coordinate to move.
        /// </summary>
        private Direction boyMovingDirection;

        #endregion

        #region Time Variables

        /// <summary>
        /// Milliseconds left in the three-second pause after the whistle, before the score screen
        /// takes over.
        /// </summary>
        public double timeToFinish;

        #endregion

        #region Sfx

        public SoundEffect whistleSFX;
        public SoundEffect rightSFX;
        public SoundEffect phoneSFX;
        public SoundEffect glassSFX;
        public SoundEffect paperSFX;
        public SoundEffect plasticSFX;
        public SoundEffect metalSFX;

        #endregion

        #region Images

        // Background Images
        Texture2D clouds;

        // Boy Related Images
        Texture2D boy;
        Texture2D car;
        Texture2D phoneBooth;


        // Image Art
        Texture2D background1;
        public Texture2D paper;
        public Texture2D glass;
        public Texture2D plastic;
        public Texture2D metal;
        Texture2D boyBagText;
        public Texture2D glassBottle;
        public Texture2D newspaper;
        public Texture2D plasticBottle;
        public Texture2D metalCan;

        #endregion

        #region Time variables

        /// <summary>
        /// All three are in milliseconds: totalTime is the round length, timeToEnd counts down from
        /// it, and redTimeTotal is the threshold at which the red warning phase starts.
        /// </summary>
        private double totalTime;
        private double timeToEnd;
        private double redTimeTotal;

        #endregion

        #region Fixed material and phone boxes

        /// <summary>
        /// Fixed click targets in screen pixels, built in Initialize. Clicks are tested against
        /// them with raw mouse coordinates, not map nodes.
        /// </summary>
        private Rectangle phoneBoothBox;

        private Rectangle glassBox;
        private Rectangle paperBox;
        private Rectangle plasticBox;
        private Rectangle metalBox;
        private Rectangle bagBox;

        #endregion

        #region Moving Material and Path finding Variables

        /// <summary>
        /// Exactly eight litter slots are added in Initialize, and MaterialGenerator picks one with
        /// random.Next(8), so the list must hold at least eight entries.
        /// </summary>
        private List<Obstacle> obstacleList;
        /// <summary>
        /// boyObj is the pixel target of the current segment. boyOldNode is the node where the next
        /// segment or search starts. pathP is the node being walked to. boyCurrentNode is the last
        /// node reached.
        /// </summary>
        private Point boyObj;
        private Point boyOldNode;
        private Point pathP;
        private Point boyCurrentNode;

        private Pathfinding pathfinder;
        private Map map;
        private Path path;

        /// <summary>
        /// Destination nodes from clicks. Each is turned into a route only once the previous route
        /// has been cleared, so clicks are walked in order.
        /// </summary>
        private Queue<Point> pathQueue;

        #endregion

        #region Points  
        /// <summary>
        /// The total* fields hold banked points, added only by a phone call. The four unprefixed
        /// counters below are pending points, earned at deposits, capped at 9 each and reset to
        /// zero on each call.
        /// </summary>
        public int totalPoints = 0;
        public int totalPaperPoints = 0;
        public int totalMetalPoints = 0;
        public int totalGlassPoints = 0;
        public int totalPlasticPoints = 0;
       

        public int paperPoints = 0;
        public int metalPoints = 0;
        public int glassPoints = 0;
        public int plasticPoints = 0;
        #endregion

        #region Points Messages and Positions
        public Material selectedMaterial;

        /// <summary>
        /// Top-left positions of the number labels drawn over the booth and the four boxes;
        /// Initialize computes them from the box positions.
        /// </summary>
        int totalMessageX;
        int totalMessageY;

        int paperMessageX;
        int paperMessageY;

        int glassMessageX;
        int glassMessageY;

        int plasticMessageX;
        int plasticMessageY;

        int metalMessageX;
        int metalMessageY;

        public string totalMessage = "0";

        public string paperMessage = "0";

        public string glassMessage = "0";

        public string metalMessage = "0";

        public string plasticMessage = "0";

        #endregion

        #region Time Message Variables
        public string timeMessage = "Time: ";
        #endregion

        #region Screen Sizes
        int ScreenWidth;
        int ScreenHeight;

        public ContentManager Content;
        public SpriteBatch spriteBatch;
        #endregion
        
        // Collect Message (Instruction Message)
        public string collectMessage = "";

        /// <summary>
        /// Parallel queues: the Times at the head counts finished routes still to come before the
        /// Obstacle at the head of materialsToPick is acted on. Every enqueue and dequeue touches
        /// both queues, so their heads stay paired.
        /// </summary>
        public Queue<Times> nextMaterialPickUp;
        public Queue<Obstacle> materialsToPick;

        #region Sizes Variables
        /// <summary>
        /// Pixel layout of the four deposit boxes and the phone booth. Initialize derives the hit
        /// boxes and label positions from these, so changing them after Initialize leaves the boxes
        /// where they were.
        /// </summary>
        public int materialHeight = 86;
        public int materialWidth = 65;
        public int paperX = 190;
        public int paperY = 10;
        public int glassX = 260;
        public int glassY = 10;
        public int plasticX = 380;
        public int plasticY = 10;
        public int metalX = 450;
        public int metalY = 10;
        public int phoneBoothX = 5;
        public int phoneBoothY = 80;
        /// <summary>
        /// Size of each litter slot and of each bag display slot.
        /// </summary>
        private int obstWidth = 50;
        private int obstHeight = 70;
        #endregion

        #region Flag variables
        public bool score = false;
        public bool boyGame = true;
        public bool finished = false;
        /// <summary>
        /// Drives the phone particle effect. It is raised when any pending counter reaches 9 or
        /// when the red phase starts with pending points, and cleared when the booth action runs.
        /// </summary>
        private bool phoneCallNeeded = false;
        public bool carComing = false;
        #endregion

        #region Initialization Variables
        /// <summary>
        /// Pixel position of the boy's top-left corner, moved by BoyBehavior and used as the draw
        /// position.
        /// </summary>
        private int boyX = 100;
        private int boyY = 200;
        /// <summary>
        /// Set the first time the mouse is clicked, so boyOldNode holds the boy's start node before
        /// any route is searched.
        /// </summary>
        private bool assigned = false;
        private bool boyTravelling = false;
        #endregion

        #region Cars ComeS Variables
        public double timeCarTakesToCome = 3;
        public double timeCar = 0;
        #endregion

        #region Time and Speed Variables
        /// <summary>
        /// Accumulates game.deltaTime in MaterialGenerator and resets after each spawn attempt.
        /// </summary>
        public double time = 0;
        /// <summary>
        /// Seconds between spawn attempts. MaterialGenerator compares time against this value times
        /// 1000.
        /// </summary>
        private float materialSpeed = 1.2f;
        private bool redTime = false;
        private int cloudsX = 0;
        private Random random;
        /// <summary>
        /// Scales real seconds into clock units. For example, an 80000 ms round gives 80000 / 8000
        /// = 10.
        /// </summary>
        private double timeCoef;
        #endregion

        #region Pathfinding Related Objects Variables
        /// <summary>
        /// Index into path.pointList of the next node to walk to. It is reset to 0 whenever a new
        /// route is found.
        /// </summary>
        private int pathPos = 0;
        
        #endregion
        
        /// <summary>
        /// Reads the round length and screen size from the game, creates the empty collections, and
        /// picks at random the bonus material that the end-of-round score rewards with an extra
        /// 60%.
        /// </summary>
        public Boy(Game game)
        {
            this.game = game;
            
            totalTime = game.totalTime;
            timeToEnd = totalTime;
            redTimeTotal = totalTime/4; // red total is 1/4 of the total time

            // Used only for the clock text in Update.
            timeCoef = totalTime / 8000;

            map = new Map();
            ScreenWidth = game.ScreenWidth;
            ScreenHeight = game.ScreenHeight;
            Content = game.Content;

            pathQueue = new Queue<Point>();
            boyBag = new List<Material>();
            boyBagTextures = new List<Texture2D>();
            boyBagBounds = new List<Rectangle>();
            obstacleList = new List<Obstacle>();

            random = new Random();

            path = new Path();

            nextMaterialPickUp = new Queue<Times>();
            materialsToPick = new Queue<Obstacle>();

            Random materialRandom = new Random();
            // Next(0, 4) returns 0 to 3. The chosen material decides which total gets the bonus
            // and which instruction collectMessage shows.
            switch (materialRandom.Next(0, 4))
            {
                case 0:
                    this.selectedMaterial = Material.Glass;
                    this.collectMessage = "Collect a lot of glass!";
                    break;
                case 1:
                    this.selectedMaterial = Material.Plastic;
                    this.collectMessage = "Get a lot of plastic!";
                    break;
                case 2:
                    this.selectedMaterial = Material.Paper;
                    this.collectMessage = "Recycle a lot of paper! ";
                    break;
                case 3:
                    this.selectedMaterial = Material.Metal;
                    this.collectMessage = "Let's collect a lot of metal!";
                    break;
                case 4:
                    // only paper
                    this.selectedMaterial = Material.Paper;
                    this.collectMessage = "Recycle a lot of paper! ";
                    break;
            }
        }

        /// <summary>
        /// Maps a screen pixel to the map cell containing it, using integer division after
        /// multiplying. For example, with an 800-pixel-wide screen and a map 40 cells wide, x = 110
        /// gives 110 * 40 / 800 = 5.
        /// </summary>
        public Point getNode(Point realPoint)
        { 
            return new Point(realPoint.X * map.Width / ScreenWidth, realPoint.Y * map.Height / ScreenHeight);
        }

        /// <summary>
        /// The inverse of getNode, returning the top-left pixel of a cell. Round-tripping snaps to
        /// the cell corner: in the example above, cell 5 maps back to 5 * 800 / 40 = 100, not 110.
        /// </summary>
        public Point getPosition(Point mapPoint)
        {
            return new Point(mapPoint.X * ScreenWidth / map.Width, mapPoint.Y * ScreenHeight / map.Height);
        }

        /// <summary>
        /// Lays out the fixed click boxes and labels, adds the eight empty litter slots in two rows
        /// of four, creates the pathfinder over the map, records the boy's starting node and adds
        /// the ten bag display slots. Calling it again would append eight more slots and ten more
        /// bag slots.
        /// </summary>
        public void Initialize()
        {
            #region MessagesPosition
            
            // Each label sits 2/5 of a box width to the right of its box. For the paper box that
            // is 190 + 65 * 2 / 5 = 216 across, and 10 + 86 / 2 = 53 down.
            totalMessageX = phoneBoothX + materialWidth * 2 / 5;
            totalMessageY = phoneBoothY + materialWidth / 2;

            paperMessageX = paperX + materialWidth * 2 / 5;
            paperMessageY = paperY + materialHeight / 2;

            glassMessageX = glassX + materialWidth * 2 / 5;
            glassMessageY = glassY + materialHeight / 2;

            metalMessageX = metalX + materialWidth * 2 / 5;
            metalMessageY = metalY + materialHeight / 2;

            plasticMessageX = plasticX + materialWidth * 2 / 5;
            plasticMessageY = plasticY + materialHeight / 2;
            #endregion

            glassBox = new Rectangle(glassX, glassY, materialWidth, materialHeight);
            metalBox = new Rectangle(metalX, metalY, materialWidth, materialHeight);
            paperBox = new Rectangle(paperX, paperY, materialWidth, materialHeight);
            plasticBox = new Rectangle(plasticX, plasticY, materialWidth, materialHeight);

            bagBox = new Rectangle(690, 20, 100, 300);
            
            phoneBoothBox = new Rectangle(phoneBoothX, phoneBoothY, materialWidth, materialHeight);

            Obstacle buraco11 = new Obstacle();
            // Slots start empty. MaterialGenerator fills them and a pickup empties them again.
            buraco11.obstacleOnScreen = false;
            buraco11.X = 205;
            buraco11.Y = 360;
            buraco11.bounds = new Rectangle(buraco11.X, buraco11.Y, obstWidth, obstHeight);
            obstacleList.Add(buraco11);

            Obstacle buraco12 = new Obstacle();
            buraco12.obstacleOnScreen = false;
            buraco12.X = 255;
            buraco12.Y = 360;
            buraco12.bounds = new Rectangle(buraco12.X, buraco12.Y, obstWidth, obstHeight);
            obstacleList.Add(buraco12);

            Obstacle buraco13 = new Obstacle();
            buraco13.obstacleOnScreen = false;
            buraco13.X = 410;
            buraco13.Y = 360;
            buraco13.bounds = new Rectangle(buraco13.X, buraco13.Y, obstWidth, obstHeight);
            obstacleList.Add(buraco13);
            

            Obstacle buraco14 = new Obstacle();
            buraco14.obstacleOnScreen = false;
            buraco14.X = 455;
            buraco14.Y = 360;
            buraco14.bounds = new Rectangle(buraco14.X, buraco14.Y, obstWidth, obstHeight);
            obstacleList.Add(buraco14);

            Obstacle buraco21 = new Obstacle();
            buraco21.obstacleOnScreen = false;
            buraco21.X = 205;
            buraco21.Y = 150;
            buraco21.bounds = new Rectangle(buraco21.X, buraco21.Y, obstWidth, obstHeight);
            obstacleList.Add(buraco21);

            Obstacle buraco22 = new Obstacle();
            buraco22.obstacleOnScreen = false;
            buraco22.X = 255;
            buraco22.Y = 150;
            buraco22.bounds = new Rectangle(buraco22.X, buraco22.Y, obstWidth, obstHeight);
            obstacleList.Add(buraco22);

            Obstacle buraco23 = new Obstacle();
            buraco23.obstacleOnScreen = false;
            buraco23.X = 410;
            buraco23.Y = 150;
            buraco23.bounds = new Rectangle(buraco23.X, buraco23.Y, obstWidth, obstHeight);
            obstacleList.Add(buraco23);

            Obstacle buraco24 = new Obstacle();
            buraco24.obstacleOnScreen = false;
            buraco24.X = 455;
            buraco24.Y = 150;
            buraco24.bounds = new Rectangle(buraco24.X, buraco24.Y, obstWidth, obstHeight);
            obstacleList.Add(buraco24);

            // Must exist before the first click is processed, because BoyBehavior calls FindPath
            // on it as soon as a node is queued.
            pathfinder = new Pathfinding(map);
            // Converts the starting pixel position 100, 200 to the map node from which the first
            // route starts.
            boyCurrentNode = getNode(new Point(boyX, boyY));

            #region BoyBagBounds Initialization, just up the boyX

            // Slots are stacked 40 px apart inside the bag image at 690, 20. Each slot is 70 px
            // tall, so neighbouring slots overlap. The bag never holds more than six items, so
            // only the first six slots are drawn.
            boyBagBounds.Add(new Rectangle(700, 20, obstWidth, obstHeight));

            boyBagBounds.Add(new Rectangle(700, 20 + 40, obstWidth, obstHeight));
            boyBagBounds.Add(new Rectangle(700, 20 + 80, obstWidth, obstHeight));
            boyBagBounds.Add(new Rectangle(700, 20 + 120, obstWidth, obstHeight));
            boyBagBounds.Add(new Rectangle(700, 20 + 160, obstWidth, obstHeight));
            boyBagBounds.Add(new Rectangle(700, 20 + 200, obstWidth, obstHeight));
            boyBagBounds.Add(new Rectangle(700, 20 + 240, obstWidth, obstHeight));
            boyBagBounds.Add(new Rectangle(700, 20 + 280, obstWidth, obstHeight));
            boyBagBounds.Add(new Rectangle(700, 20 + 320, obstWidth, obstHeight));
            boyBagBounds.Add(new Rectangle(700, 20 + 360, obstWidth, obstHeight));

            #endregion
        }
        

        /// <summary>
        /// Loads every texture and sound that Draw and BoyBehavior play or draw, builds the
        /// particle engine from three shape textures, and takes the game's shared sprite batch.
        /// game.spriteBatch must already exist at this point.
        /// </summary>
        public void LoadContent()
        {
            boy = Content.Load<Texture2D>("images/char2");
            car = Content.Load<Texture2D>("images/car");
            clouds = Content.Load<Texture2D>("images/clouds");
            phoneBooth = Content.Load<Texture2D>("images/phoneBooth2");
            background1 = Content.Load<Texture2D>("images/House");
            glass = Content.Load<Texture2D>("images/glass2");
            paper = Content.Load<Texture2D>("images/paper2");
            plastic = Content.Load<Texture2D>("images/plastic2");
            metal = Content.Load<Texture2D>("images/metal2");
            #region Particles Circle, Star, Diamond
            List<Texture2D> textureList = new List<Texture2D>();
            textureList.Add(Content.Load<Texture2D>("images/circle"));
            textureList.Add(Content.Load<Texture2D>("images/star"));
            textureList.Add(Content.Load<Texture2D>("images/diamond"));
            phoneParticleEngine = new ParticleEngine(textureList, new Vector2(400, 240));
            // Places the emitter at 20, 100, over the phone booth drawn at 5, 80.
            phoneParticleEngine.EmitterLocation = new Vector2(20f, 100f);
            #endregion

            glassBottle = Content.Load<Texture2D>("images/glassBottle2");
            newspaper = Content.Load<Texture2D>("images/newspaper2");
            plasticBottle = Content.Load<Texture2D>("images/plasticBottle");
            metalCan = Content.Load<Texture2D>("images/metalCan");
            boyBagText = Content.Load<Texture2D>("images/boyBag");

            whistleSFX = Content.Load<SoundEffect>("sfx/whistle");
            rightSFX = Content.Load<SoundEffect>("sfx/right");
            phoneSFX = Content.Load<SoundEffect>("sfx/phone");
            glassSFX = Content.Load<SoundEffect>("sfx/glass");
            paperSFX = Content.Load<SoundEffect>("sfx/paper");
            plasticSFX = Content.Load<SoundEffect>("sfx/plastic");

            metalSFX = Content.Load<SoundEffect>("sfx/metal");


            this.spriteBatch = game.spriteBatch;
        }


        /// <summary>
        /// Runs in two phases. While the round is on, it counts down, updates the red phase, the
        /// clock, movement, spawning and the car timer. After the whistle, it only counts down the
        /// three-second pause and then hands control to the score screen by switching the game's
        /// flags.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (finished)
            {
                timeToFinish -= gameTime.ElapsedGameTime.TotalMilliseconds;
                if (timeToFinish <= 0)
                {
                    game.scoreEnabled = true;
                    game.boyEnabled = false;
                }
            }
            else
            {
                // Clouds drift 20 pixels per second of total game time, wrapping after one strip.
                cloudsX = (int)(gameTime.TotalGameTime.TotalMilliseconds/50) % (ScreenWidth*4);

                timeToEnd -= gameTime.ElapsedGameTime.TotalMilliseconds;
                // Once the remaining time drops to a quarter of the round, redTime stays on for
                // the rest of the round. The phone effect is raised again each frame while any
                // pending points remain unbanked.
                if (timeToEnd <= redTimeTotal)
                {
                    redTime = true;
                    if (metalPoints != 0 || paperPoints != 0 || glassPoints != 0 || plasticPoints != 0)
                    {
                        phoneCallNeeded = true;
                    }

                }
                // Sets finished right away, so this block and the whistle run only once. Only
                // banked totals are scored; pending points never phoned in are lost.
                if (timeToEnd <= 0)
                {
                    this.whistleSFX.CreateInstance().Play();

                    finished = true;
                    timeToFinish = 3000;

                    // Adds 60% of the bonus material's banked total, truncated. For example, paper
                    // 10, glass 5, metal 3 and plastic 2 with paper chosen gives 20 + (int)6.0 =
                    // 26, which earns "Excellent!".
                    int selectedMaterialPoints = 0;
                    if (selectedMaterial == Material.Paper)
                    {
                        game.score.paperColor = Color.Yellow;
                        selectedMaterialPoints = (int)(totalPaperPoints * 0.6);
                    }
                    else if (selectedMaterial == Material.Plastic)
                    {
                        game.score.plasticColor = Color.Yellow;
                        selectedMaterialPoints = (int)(totalPlasticPoints * 0.6);
                    }
                    else if (selectedMaterial == Material.Glass)
                    {
                        game.score.glassColor = Color.Yellow;
                        selectedMaterialPoints = (int)(totalGlassPoints * 0.6);
                    }
                    else if (selectedMaterial == Material.Metal)
                    {
                        game.score.metalColor = Color.Yellow;
                        selectedMaterialPoints = (int)(totalMetalPoints * 0.6);
                    }


                  
                    game.score.totalPoints = totalPaperPoints + totalGlassPoints + totalMetalPoints + totalPlasticPoints + selectedMaterialPoints;

                    // Ratings by total: 22 or more, 18 to 21, 14 to 17, and below 14.
                    if (game.score.totalPoints >= 22)
                    {
                        game.score.scoreMessage = "Excellent!";
                    }
                    else if (game.score.totalPoints >= 18)
                    {
                        game.score.scoreMessage = "Great";
                    }
                    else if (game.score.totalPoints >= 14)
                    {
                        game.score.scoreMessage = "Meh";
                    }
                    else
                    {
                        game.score.scoreMessage = "Boo...";
                    }
                }

                // Builds a fake clock: every 14 clock units add one minute from 10, and the
                // seconds show ":30" during the second half of each 14 units. For example, an
                // 80000 ms round has timeCoef 10. After 21000 ms, 21 * 10 = 210 units, 210 / 14 =
                // 15 minutes and 210 % 14 = 0, giving "Time: 25:00".
                int timeTakenGame = (int)((totalTime - timeToEnd)/1000 * timeCoef);
                string secondsMessage = timeTakenGame % 14 < 7 ? "00" : "30";
                string minutesMessage = (10 + timeTakenGame / 14).ToString();
                timeMessage = "Time: " + minutesMessage + ":" + secondsMessage ;

                #region Boy and material management and Pathfinding
                // Movement and clicks read the mouse states and delta time that the game stores,
                // not the gameTime passed to Update.
                BoyBehavior(game.newState, game.oldState, game.deltaTime);
                MaterialGenerator();
                #endregion


                #region Cars Timers to "If now more materials should appear"
                if (carComing)
                {
                    // Grows only while carComing is set. Nothing in this class resets it or
                    // compares it against timeCarTakesToCome.
                    timeCar += gameTime.ElapsedGameTime.TotalMilliseconds;
                }
                #endregion


                this.phoneParticleEngine.Update();               
            }
        }

        /// <summary>
        /// Maps a litter material to its sprite. Every other value, such as None, the deposit kinds
        /// or PhoneBooth, returns null.
        /// </summary>
        Texture2D getTexture(Material omat)
        {
            Texture2D textureToReturn = null;
            switch (omat)
            {
                case Material.Glass:
                    textureToReturn = glassBottle;
                    break;
                case Material.Metal:
                    textureToReturn = metalCan;
                    break;
                case Material.Paper:
                    textureToReturn = newspaper;
                    break;
                case Material.Plastic:
                    textureToReturn = plasticBottle;
                    break;
            }
            return textureToReturn;
        }

        
        
        /// <summary>
        /// After every materialSpeed seconds of accumulated game.deltaTime, tries up to 12 random
        /// slots to find an empty one and fills it with a random litter material and its texture.
        /// If all 12 tries hit occupied slots, nothing spawns and the wait starts again. Resetting
        /// time to 0 drops any overshoot.
        /// </summary>
        public void MaterialGenerator()
        {          
            time += game.deltaTime;   
            
            if (time > materialSpeed*1000) // each material speed time
            {
                time = 0;
                bool objAssigned = false;
                int times = 0;
                while (objAssigned == false && times < 12)
                {
                    times++;
                    
                    int i = random.Next(8);
                    if (!obstacleList.ElementAt(i).obstacleOnScreen)
                    {
                        objAssigned = true;
                        // j is always 0 to 3, so a spawned slot always gets one of the four litter
                        // materials, never None.
                        int j = random.Next(4);                       

                        Material type = Material.None;
                        switch (j)
                        {
                            case 0:
                                type = Material.Glass;
                                break;
                            case 1:
                                type = Material.Metal;
                                break;
                            case 2:
                                type = Material.Paper;
                                break;
                            case 3:
                                type = Material.Plastic;
                                break;
                        }
                        obstacleList[i].obstacleOnScreen = true;
                        obstacleList[i].Material = type;

                        obstacleList[i].texture = getTexture(type);
                        

                    }
                }
            }           
        }

        /// <summary>
        /// Returns true only for a litter material paired with its own deposit, in either argument
        /// order. Any other pair, including None or PhoneBooth, is false.
        /// </summary>
        private bool isCorrespondingMaterial(Material m1, Material m2)
        {
            bool returnValue = false;
            
            switch (m1)
            {
                case Material.Glass:
                    returnValue = m2 == Material.DepositGlass;
                    break;
                case Material.DepositGlass:
                    returnValue = m2 == Material.Glass;
                    break;
                case Material.Metal:
                    returnValue = m2 == Material.DepositMetal;
                    break;
                case Material.DepositMetal:
                    returnValue = m2 == Material.Metal;
                    break;
                case Material.Paper:
                    returnValue = m2 == Material.DepositPaper;
                    break;
                case Material.DepositPaper:
                    returnValue = m2 == Material.Paper;
                    break;
                case Material.Plastic:
                    returnValue = m2 == Material.DepositPlastic;
                    break;
                case Material.DepositPlastic:
                    returnValue = m2 == Material.Plastic;
                    break;
            }
            
            return returnValue;
        }

        #region Main Boy And Click Time Related Methods
        /// <summary>
        /// Runs once per frame in three stages. First it walks the current route one node at a
        /// time. When the route is used up, it runs the action at the head of the queues if its
        /// counter has reached zero. When there is no route, it searches the next queued click.
        /// Last, it records a new mouse click as a destination and as any litter or box actions
        /// under the pointer.
        /// </summary>
        public void BoyBehavior(MouseState newState, MouseState oldState, double deltaTime)
        {
            #region Path travel and Node handling
            if (path.pointList != null)
            {
                if (boyTravelling == true)
                {
                    // if boy is on a certain point, but comes so fast that we "break" this point
                    bool nodeBreaked = false;

                    // Speed in pixels per call drops as the bag fills: an empty bag gives (10 * 4)
                    // / 3 = 13, and six items give (4 * 4) / 3 = 5. It is not scaled by elapsed
                    // time, so walking speed follows the frame rate.
                    int pixelsPerUpdate = ((10 - boyBag.Count)*4)/3;

                    switch (boyMovingDirection)
                    {
                        case Direction.Up:
                            // Each direction clamps to the target instead of stepping past it.
                            // Without the clamp, the boy could overshoot the node and never
                            // satisfy the arrival test.
                            if (boyY - pixelsPerUpdate <= boyObj.Y)
                            {
                                nodeBreaked = true;
                                boyY = boyObj.Y;
                            }
                            else
                            {
                                boyY -= pixelsPerUpdate;
                            }
                            break;
                        case Direction.Down:
                            if (boyY + pixelsPerUpdate >= boyObj.Y)
                            {
                                nodeBreaked = true;
                                boyY = boyObj.Y;
                            }
                            else
                            {
                                boyY += pixelsPerUpdate;
                            }
                            
                            break;
                        case Direction.Left:
                            if (boyX - pixelsPerUpdate <= boyObj.X)
                            {
                                nodeBreaked = true;
                                boyX = boyObj.X;
                            }
                            else
                            {
                                boyX -= pixelsPerUpdate;
                            }
                            break;
                        case Direction.Right:
                            if (boyX + pixelsPerUpdate >= boyObj.X)
                            {
                                nodeBreaked = true;
                                boyX = boyObj.X;
                            }
                            else
                            {
                                boyX += pixelsPerUpdate;
                            }
                            break;
                    }
                    // On arrival, the reached node becomes current, and the next call picks the
                    // following node in the route.
                    if (nodeBreaked)
                    {
                        boyCurrentNode = pathP;
                        boyTravelling = false;
                    }
                }
                else
                {
                    // The first segment starts from the current node; later segments start from
                    // the previous route point. The route itself does not include the start node.
                    if (pathPos < path.pointList.Count) // < not <=
                    {
                        if (pathPos == 0)
                        {
                            boyOldNode = boyCurrentNode;
                        }
                        else
                        {
                            boyOldNode = path.pointList[pathPos - 1];
                        }

                        pathP = path.pointList[pathPos];
                        boyObj = getPosition(pathP);

                        int posX = Math.Sign(pathP.X - boyOldNode.X);
                        int posY = Math.Sign(pathP.Y - boyOldNode.Y);


                        // The horizontal checks come before the vertical ones, so if a step
                        // changes both axes, the vertical direction wins. If neither axis changes,
                        // the previous direction is kept.
                        if (posX > 0) boyMovingDirection = Direction.Right;
                        if (posX < 0) boyMovingDirection = Direction.Left;


                        if (posY > 0) boyMovingDirection = Direction.Down;
                        if (posY < 0) boyMovingDirection = Direction.Up;

                        pathPos++;
                        boyTravelling = true;
                    }
                    else
                    {
                        // The guard keeps an empty route, where pathPos is 0, from reading index
                        // -1. Clearing pointList lets the next call start the next queued click
                        // from boyOldNode.
                        if (path.pointList.Count > 0)
                        {
                            boyOldNode = path.pointList[pathPos-1];
                        }
                        path.pointList = null;

                        // Every pending action loses one count per finished route. Only the head
                        // is checked, so at most one action runs per route end. Others that
                        // already reached zero wait for later route endings.
                        foreach (Times op in nextMaterialPickUp)
                        {
                            op.untilPickUp--;
                        }
                        if (nextMaterialPickUp.Count != 0 && nextMaterialPickUp.Peek().untilPickUp <= 0)
                        {
                            Obstacle obj = materialsToPick.Peek();
                            // The booth action banks all four pending counters into the totals and
                            // zeroes them. This branch does not dequeue the entry: because
                            // PhoneBooth is not a deposit kind, the else branch below removes it
                            // without touching the bag.
                            if (obj.Material == Material.PhoneBooth)
                            {
                                phoneCallNeeded = false;
                                phoneSFX.CreateInstance().Play();
                                #region Phone call actions - update points
                                totalPoints += paperPoints + glassPoints + metalPoints + plasticPoints;

                                totalPaperPoints += paperPoints;
                                totalGlassPoints += glassPoints;
                                totalMetalPoints += metalPoints;
                                totalPlasticPoints += plasticPoints;

                                totalMessage = totalPoints.ToString();
                                
                                paperPoints = 0;
                                glassPoints = 0;
                                metalPoints = 0;
                                plasticPoints = 0;

                                glassMessage = glassPoints.ToString();
                                paperMessage = paperPoints.ToString();
                                plasticMessage = plasticPoints.ToString();
                                metalMessage = metalPoints.ToString();
                                #endregion
                            }
                            if (obj.Material == Material.DepositGlass || obj.Material == Material.DepositPaper ||
                                obj.Material == Material.DepositPlastic || obj.Material == Material.DepositMetal)
                            {

                                #region Deposit action - update points (dropping off materials)

                                // Only matching items score, but the whole bag is emptied
                                // afterwards, so items of other kinds are discarded. For example,
                                // two glass and one paper dropped at the glass box add 2 glass
                                // points and lose the paper.
                                int counter = 0;
                                foreach (Material m in boyBag)
                                {
                                    if (isCorrespondingMaterial(m, obj.Material))
                                    {
                                        counter++;
                                    }
                                }
                                if (counter > 0)
                                {
                                    rightSFX.CreateInstance().Play();
                                }
                                switch (obj.Material)
                                {
                                    case Material.DepositGlass:
                                        glassPoints += counter;
                                        // Each pending counter is capped at 9: 7 plus 4 matching
                                        // items stores 9. Reaching 9 raises the phone prompt.
                                        if (glassPoints > 9) glassPoints = 9;
                                        break;
                                    case Material.DepositMetal:
                                        metalPoints += counter;
                                        if (metalPoints > 9) metalPoints = 9;
                                        break;
                                    case Material.DepositPaper:
                                        paperPoints += counter;
                                        if (paperPoints > 9) paperPoints = 9;
                                        break;
                                    case Material.DepositPlastic:
                                        plasticPoints += counter;
                                        if (plasticPoints > 9) plasticPoints = 9;
                                        break;
                                }
                                if (plasticPoints == 9 || glassPoints == 9 || paperPoints == 9 || metalPoints == 9)
                                {
                                    phoneCallNeeded = true;
                                }
                                // The bag is reset with fresh lists. The display slots stay, since
                                // they are fixed positions.
                                boyBag = new List<Material>();
                                boyBagTextures = new List<Texture2D>();

                                nextMaterialPickUp.Dequeue();
                                materialsToPick.Dequeue();

                                glassMessage = glassPoints.ToString();
                                paperMessage = paperPoints.ToString();
                                plasticMessage = plasticPoints.ToString();
                                metalMessage = metalPoints.ToString();

                                #endregion


                            }
                            else
                            {
                                // A pickup happens only with fewer than six items in the bag. The
                                // material goes into the bag with its texture, and its slot is
                                // freed for MaterialGenerator to refill.
                                if (boyBag.Count < 6)
                                {
                                    
                                    bool none = false;
                                    switch (obj.Material)
                                    {
                                        case Material.Glass:
                                            glassSFX.CreateInstance().Play();
                                            break;
                                        case Material.Metal:
                                            metalSFX.CreateInstance().Play();
                                            break;
                                        case Material.Paper:
                                            paperSFX.CreateInstance().Play();
                                            break;
                                        case Material.Plastic:
                                            plasticSFX.CreateInstance().Play();
                                            break;
                                        default:
                                            none = true;
                                            break;
                                    }

                                    materialsToPick.Dequeue();

                                    if (!none)
                                    {
                                        boyBag.Add(obj.Material);
                                        boyBagTextures.Add(obj.texture);
                                        obj.obstacleOnScreen = false;
                                    }
                                    nextMaterialPickUp.Dequeue();                               
                                    
                                    
                                }
                                else
                                {
                                    
                                    nextMaterialPickUp.Dequeue();
                                    materialsToPick.Dequeue();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The first click sets boyOldNode below before any node is queued, so the first
                // search starts at the boy's initial node.
                if (pathQueue.Count > 0)
                {
                    Point nextPoint = pathQueue.Dequeue();
                    path.pointList = pathfinder.FindPath(boyOldNode, nextPoint);
                    pathPos = 0;
                }
            }
            #endregion
            // Only a press edge counts: holding the button down registers a single click.
            if ((newState.LeftButton == ButtonState.Pressed) && (oldState.LeftButton != ButtonState.Pressed))
            {
                Point currentPoint = getNode(new Point(newState.X, newState.Y));
                if (!assigned)
                {
                    boyOldNode = getNode(new Point(boyX, boyY));
                    assigned = true;
                }

                // Clicks off the map grid queue no destination, but they are still tested against
                // litter and boxes below. Their wait count then has no route of their own.
                if ((currentPoint.X >= 0) && (currentPoint.X < map.Width) &&
                    (currentPoint.Y >= 0) && (currentPoint.Y < map.Height))
                {
                    pathQueue.Enqueue(currentPoint);
                }
                // Arrivals until this click's point is reached: the paths queued, this click's own
                // point among them, and the one under way.
                int untilPickUp = pathQueue.Count + (path.pointList == null ? 0 : 1);
                #region MaterialToPickup Button
                foreach (Obstacle obj in obstacleList)
                {
                    // Litter already waiting to be picked up is not queued a second time.
                    if (obj.obstacleOnScreen && !materialsToPick.Contains(obj))
                    {
                        // Hit-tests use the raw mouse pixel against the slot bounds, not the map
                        // node.
                        if (obj.bounds.Contains(newState.X, newState.Y))
                        {
                            nextMaterialPickUp.Enqueue(new Times(untilPickUp));
                            materialsToPick.Enqueue(obj);
                        }
                    }
                }
                #endregion
                #region Fixed Materials Actions
                // Fixed targets queue the same way as litter, waiting on the same arrivals.
                if (phoneBoothBox.Contains(newState.X, newState.Y))
                {
                    nextMaterialPickUp.Enqueue(new Times(untilPickUp));
                    Obstacle phoneobs = new Obstacle();
                    phoneobs.Material = Material.PhoneBooth;
                    materialsToPick.Enqueue(phoneobs);

                }
                if (glassBox.Contains(newState.X, newState.Y))
                {
                    nextMaterialPickUp.Enqueue(new Times(untilPickUp));
                    Obstacle glassobs = new Obstacle();
                    glassobs.Material = Material.DepositGlass;
                    materialsToPick.Enqueue(glassobs);

                }
                if (plasticBox.Contains(newState.X, newState.Y))
                {
                    nextMaterialPickUp.Enqueue(new Times(untilPickUp));
                    Obstacle plasticobs = new Obstacle();
                    plasticobs.Material = Material.DepositPlastic;
                    materialsToPick.Enqueue(plasticobs);

                }
                if (paperBox.Contains(newState.X, newState.Y))
                {
                    nextMaterialPickUp.Enqueue(new Times(untilPickUp));
                    Obstacle paperobs = new Obstacle();
                    paperobs.Material = Material.DepositPaper;
                    materialsToPick.Enqueue(paperobs);
                }
                if (metalBox.Contains(newState.X, newState.Y))
                {
                    nextMaterialPickUp.Enqueue(new Times(untilPickUp));
                    Obstacle metalobs = new Obstacle();
                    metalobs.Material = Material.DepositMetal;
                    materialsToPick.Enqueue(metalobs);
                }
                #endregion
            }
        }
        #endregion


        /// <summary>
        /// Draws back to front: background, boxes, booth, litter, bag and its items, boy, labels,
        /// clock and instruction text, car, then the cloud layer over everything. The particle
        /// effect is drawn after End, outside this batch.
        /// </summary>
        public void Draw(GameTime gametime)
        {
            spriteBatch.Begin();
            
            spriteBatch.Draw(background1, new Rectangle(0, 0, ScreenWidth, ScreenHeight), Color.White);

            spriteBatch.Draw(paper, new Rectangle(paperX, paperY, materialWidth, materialHeight), Color.White);
            spriteBatch.Draw(metal, new Rectangle(metalX, metalY, materialWidth, materialHeight), Color.White);
            spriteBatch.Draw(glass, new Rectangle(glassX, glassY, materialWidth, materialHeight), Color.White);
            spriteBatch.Draw(plastic, new Rectangle(plasticX, plasticY, materialWidth, materialHeight), Color.White);

            spriteBatch.Draw(phoneBooth, phoneBoothBox, Color.White);

            foreach (Obstacle o in obstacleList)
            {
                if (o.obstacleOnScreen)
                {
                   
                    spriteBatch.Draw(o.texture, o.bounds, Color.White);
                }
            }

           
            // Bag and contained materials
            spriteBatch.Draw(boyBagText, bagBox, Color.White);

            // Items are drawn by index into the parallel texture and slot lists, so the bag's
            // lists must stay the same length.
            for (int i = 0; i < boyBag.Count; i++)
            {
                spriteBatch.Draw(boyBagTextures.ElementAt(i), boyBagBounds.ElementAt(i), Color.White);
            }



            spriteBatch.Draw(boy, new Rectangle(boyX, boyY, 40, 80), Color.White);
            

            
            // The total label is shifted 15 px left of its computed position.
            spriteBatch.DrawString(game.font, totalMessage, new Vector2(totalMessageX - 15, totalMessageY), Color.Black);
            spriteBatch.DrawString(game.font, paperMessage, new Vector2(paperMessageX, paperMessageY), Color.Black);
            spriteBatch.DrawString(game.font, glassMessage, new Vector2(glassMessageX, glassMessageY), Color.Black);
            spriteBatch.DrawString(game.font, plasticMessage, new Vector2(plasticMessageX, plasticMessageY), Color.Black);
            spriteBatch.DrawString(game.font, metalMessage, new Vector2(metalMessageX, metalMessageY), Color.Black);

            

            // During the last quarter of the round, the clock and instruction text turn red.
            if (redTime)
            {
                spriteBatch.DrawString(game.font, timeMessage, new Vector2(600,570), Color.Red);
                spriteBatch.DrawString(game.font, collectMessage, new Vector2(10,570), Color.Red);
                
            }
            else
            {
                spriteBatch.DrawString(game.font, timeMessage, new Vector2(600,570), Color.Black);
                spriteBatch.DrawString(game.font, collectMessage, new Vector2(10,570), Color.Black);
            }

            if (carComing)
            {
                // The car is drawn at a fixed spot while carComing is set; nothing here moves it.
                int carX = 330;
                int carY = 100;
                   spriteBatch.Draw(car, new Rectangle(carX, carY, 40, 80), Color.White);
               
            }           
            
           
            // Two copies of a cloud strip four screens wide are placed end to end, the second
            // directly left of the first. With cloudsX between 0 and four screen widths, together
            // they always cover the visible screen, so the wrap back to 0 shows no gap.
            spriteBatch.Draw(clouds, new Rectangle(cloudsX, 0, ScreenWidth*4, ScreenHeight), Color.White);

            spriteBatch.Draw(clouds, new Rectangle(cloudsX - ScreenWidth*4, 0, ScreenWidth*4, ScreenHeight), Color.White);

            spriteBatch.End();

            if (phoneCallNeeded)
            {
                this.phoneParticleEngine.Draw(spriteBatch);
            }

        }

    }
}

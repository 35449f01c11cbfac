/*
 * Spawns the run's content: enemies, boosts, letters, flies, moving platforms and multi-segment
 * ground sections, all by reusing objects held in fixed arrays. Each Add method writes into the
 * slot at its own counter, advances that counter and wraps it to 0 at the array's end, so once a
 * buffer is full the oldest object is reinitialized. The ground-section methods branch on
 * currentGroundSegment and increment it on each call: segment 0 gets a left end piece, the last
 * segment gets a right end piece and sets segmentNextLand, and middle segments roll for enemies.
 * Flags such as lastWasChopper, lastWasParkBoost, lastWasGroundAdded and lastLandWasBlank carry
 * state from one call to the next and steer later choices. Letters depend on the score gained
 * since the last letter, the best score, and the first unfound letter of the current word.
 */
using UnityEngine;

public partial class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Places a letter near the spider, then reuses the next spider slot at spiderPos and spawns a
    /// fly beside it. Int Random.Range excludes its max, so the roll is 0 or 1 at even odds. On a 1
    /// a hard letter 0.65 above is tried first, and an easy letter 1 below is tried if that fails.
    /// On a 0 only the easy letter is tried.
    /// </summary>
    private void AddSpider(Vector3 spiderPos)
    {
        if (Random.Range(0, 2) == 1)
        {
            if (!AddNextLetter(new Vector3(spiderPos.x, spiderPos.y + 0.65f, spiderPos.z - 0.1f), LetterDifficulty.LETTER_HARD))
            {
                // The fallback matters when the hard attempt was refused for difficulty (best
                // score under 20), because that refusal leaves the letter allowance untouched. If
                // the hard attempt failed on the score gap instead, this call fails for the same
                // reason.
                AddNextLetter(new Vector3(spiderPos.x, spiderPos.y - 1f, spiderPos.z - 0.1f), LetterDifficulty.LETTER_EASY);
            }
        }
        else
        {
            AddNextLetter(new Vector3(spiderPos.x, spiderPos.y - 1f, spiderPos.z - 0.1f), LetterDifficulty.LETTER_EASY);
        }

        // The position is set before InitSpider, which also receives spiderPos and the current
        // score.
        this.spiderBuffer[this.addSpiderCount].transform.position = spiderPos;
        this.spiderBuffer[this.addSpiderCount].InitSpider(spiderPos, currentScore);

        this.addSpiderCount++;
        // Wraps at Length, so the slot used spiderBuffer.Length calls ago is overwritten next.
        if (this.addSpiderCount >= this.spiderBuffer.Length)
        {
            addSpiderCount = 0;
        }

        // The fly is shifted along x by 1.2, at the spider's height.
        Vector3 flyPos = new Vector3(spiderPos.x + 1.2f, spiderPos.y, spiderPos.z);
        this.AddFly(flyPos);
    }

    /// <summary>
    /// Uses the same letter, buffer and fly pattern as AddSpider, on squidBuffer through
    /// Initialize. Called from middle lake segments.
    /// </summary>
    private void AddSquid(Vector3 squidPos)
    {
        // 0 or 1 at even odds: 1 tries a hard letter above before falling back to an easy one
        // below.
        if( UnityEngine.Random.Range(0,2) == 1)
        {
            if( !AddNextLetter(new Vector3(squidPos.x, squidPos.y + 0.65f, squidPos.z - 0.1f), LetterDifficulty.LETTER_HARD) )
            {
                AddNextLetter(new Vector3(squidPos.x, squidPos.y - 1f, squidPos.z - 0.1f), LetterDifficulty.LETTER_EASY);
            }
        }
        else
        {
            AddNextLetter(new Vector3(squidPos.x, squidPos.y - 1f, squidPos.z - 0.1f), LetterDifficulty.LETTER_EASY);
        }
                
        // Reuses the slot at addSquidCount, which wraps to 0 below.
        this.squidBuffer[this.addSquidCount].transform.position = squidPos;
        squidBuffer[this.addSquidCount].Initialize(squidPos, currentScore);

        this.addSquidCount++;
        if (this.addSquidCount >= this.squidBuffer.Length)
        {
            addSquidCount = 0;
        }

        // Same fly offset as the spider: 1.2 along x at the squid's height.
        Vector3 flyPos = new Vector3(squidPos.x + 1.2f, squidPos.y, squidPos.z);
        this.AddFly(flyPos);
    }

    /// <summary>
    /// Grants a letter when the score has risen by at least GetFliesBetweenLetters since the last
    /// grant, and records the current score as the new baseline. For example, with baseline 10 and
    /// gap 5, a score of 15 returns true and moves the baseline to 15, and 17 then returns false.
    /// Because the baseline moves on success, each call that returns true uses up the allowance.
    /// </summary>
    private bool CheckAddRandomLetter()
    {
        if (currentScore - lastLetterScore >= GlobalSettings.GetFliesBetweenLetters())
        {
            lastLetterScore = currentScore;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns true only when a letter was actually placed. It checks difficulty, then the score
    /// allowance, then looks for the next unfound letter. Callers use the false result to try a
    /// fallback position or spawn a fly instead.
    /// </summary>
    private bool AddNextLetter(Vector3 letterPos, LetterDifficulty letterDifficulty)
    {
        // Below a best score of 20, only hard letters are refused. Medium and easy requests carry
        // on.
        if (GlobalSettings.GetBestScore() < 20)
        {
            if (letterDifficulty == LetterDifficulty.LETTER_HARD)
            {
                return false;
            }
        }

        // The allowance check runs after the difficulty filter, so a refused hard letter does not
        // reset lastLetterScore. The allowance is used up even when the search below finds no
        // letter left.
        if (!CheckAddRandomLetter())
        {
            return false;
        }

        bool foundNewLetter = false;
        // Picks the first false entry in currentWordArrayFound. For example, [true, false, false]
        // selects index 1, so letters appear in word order, skipping ones already found.
        for (int i = 0; i < this.currentWordArrayFound.Length; i++)
        {
            if (!this.currentWordArrayFound[i])
            {
                this.wordLetterIndexCurrent = i;
                foundNewLetter = true;
                break;
            }
        }

        if (foundNewLetter)
        {
            // currentWordArray is indexed with the same index as currentWordArrayFound, so the two
            // arrays must line up and the word array must be at least as long.
            this.AddLetter(letterPos, this.currentWordArray[this.wordLetterIndexCurrent]);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reinitializes the next letter slot with the given character. The transform's z is forced to
    /// 0, but InitLetter still receives the unmodified letterPos, including its z.
    /// </summary>
    private void AddLetter(Vector3 letterPos, Letter.LetterChar theChar)
    {
        this.letterBuffer[this.addLetterCount].transform.position = new Vector3(letterPos.x, letterPos.y, 0f);
        this.letterBuffer[this.addLetterCount].InitLetter(letterPos, theChar, true);

        // Wraps like the other buffers, so the oldest letter is reused after letterBuffer.Length
        // placements.
        this.addLetterCount++;
        if (this.addLetterCount >= this.letterBuffer.Length)
        {
            this.addLetterCount = 0;
        }
    }

    /// <summary>
    /// Reinitializes every slot in letterBuffer in place at its current position with theChar,
    /// whether or not that slot is currently placed in the level.
    /// </summary>
    private void UpdateAllLettersToNewChar(Letter.LetterChar theChar)
    {
        for (int i = 0; i < this.letterBuffer.Length; i++)
        {
            this.letterBuffer[i].InitLetter(this.letterBuffer[i].transform.position, theChar, true);
        }
    }

    /// <summary>
    /// Reuses the next snake slot, initializes it with the current score, and adds a fly 1.75 above
    /// the snake.
    /// </summary>
    private void AddSnake(Vector3 snakePos)
    {
        this.snakeBuffer[this.addSnakeCount].transform.position = snakePos;
        snakeBuffer[this.addSnakeCount].InitSnake(snakePos, currentScore);

        // addSnakeCount wraps to 0 at snakeBuffer.Length.
        this.addSnakeCount++;
        if (this.addSnakeCount >= this.snakeBuffer.Length)
        {
            addSnakeCount = 0;
        }

        Vector3 flyPos = new Vector3(snakePos.x, snakePos.y + 1.75f, snakePos.z);
        this.AddFly(flyPos);
    }

    /// <summary>
    /// Reuses the next crab slot and adds a fly 1.75 above it. Called from middle lake segments on
    /// low rolls.
    /// </summary>
    private void AddCrab(Vector3 crabPos)
    {
        this.crabBuffer[this.addCrabCount].transform.position = crabPos;
        this.crabBuffer[this.addCrabCount].Initialize(crabPos, currentScore);

        this.addCrabCount++;
        if (this.addCrabCount >= this.crabBuffer.Length)
        {
            this.addCrabCount = 0;
        }

        Vector3 flyPos = new Vector3(crabPos.x, crabPos.y + 1.75f, crabPos.z);
        this.AddFly(flyPos);
    }

    /// <summary>
    /// Reuses the next boost slot and adds a fly 1.5 to the left and 1.3 up from it. The park
    /// section's right end places a boost here.
    /// </summary>
    private void AddBoost(Vector3 boostPos)
    {
        this.boostBuffer[this.addBoostCount].transform.position = boostPos;
        boostBuffer[this.addBoostCount].InitBoost(boostPos, currentScore);

        this.addBoostCount++;
        if (this.addBoostCount >= this.boostBuffer.Length)
        {
            addBoostCount = 0;
        }

        Vector3 flyPos = new Vector3(boostPos.x - 1.5f, boostPos.y + 1.3f, boostPos.z);
        this.AddFly(flyPos);
    }

    /// <summary>
    /// Reuses the next spear slot and adds a fly 1 to the right and 1.3 up from it.
    /// </summary>
    private void AddSpear(Vector3 spearPos)
    {
        this.spearBuffer[this.addSpearCount].transform.position = spearPos;
        spearBuffer[this.addSpearCount].InitSpear(spearPos, currentScore);

        this.addSpearCount++;
        if (this.addSpearCount >= this.spearBuffer.Length)
        {
            addSpearCount = 0;
        }

        Vector3 flyPos = new Vector3(spearPos.x + 1f, spearPos.y + 1.3f, spearPos.z);
        this.AddFly(flyPos);
    }

    #region Platform management

    /// <summary>
    /// Picks the next moving-platform type through a priority chain. The first platform ever added,
    /// the time just after a lake, and the time just after a park boost or chopper override the
    /// random roll. randNum is rolled on every call, 0 to 11, even when an earlier branch wins. A
    /// chopper can replace the platform entirely, in which case AddMovingPlatform is skipped.
    /// </summary>
    private void AddRandomMovingPlatform(Vector3 platformPos)
    {
        Platform.PlatformType platformType;

        int randNum = Random.Range(0, 12);
        // The very first platform is always left-right, whatever the roll.
        if (!this.firstPlatformAdded)
        {
            this.firstPlatformAdded = true;
            platformType = Platform.PlatformType.PLATFORM_LEFT_RIGHT;

            this.lastWasUpDownPlatform = false;
            this.lastWasChopper = false;
        }
        else
        {
            // segmentLastLake is set when a lake section ends, so the next platforms are up-down.
            // For example, with segmentLastLake 30, segmentsAdded 33 gives 3 < 4 and an up-down
            // platform, while 34 falls through to the later rules.
            if (this.segmentsAdded - this.segmentLastLake < 4)
            {
                platformType = Platform.PlatformType.PLATFORM_UP_DOWN;
                this.lastWasUpDownPlatform = true;
                this.lastWasChopper = false;
                this.lastWasDropPlatform = false;
            }
            else if (this.lastWasParkBoost && currentScore < 50)
            {
                // Follows a park section's boost while the score is under 50. lastWasParkBoost is
                // cleared, so this applies to one platform only.
                platformType = Platform.PlatformType.PLATFORM_FALL;

                this.lastWasUpDownPlatform = false;
                this.lastWasChopper = false;
                this.lastWasDropPlatform = true;

                this.lastWasParkBoost = false;
            }
            else if (this.lastWasChopper && currentScore < 50)
            {
                // After a chopper with score under 50 the next platform is left-right. From 50 to
                // 79 the next branch gives a fall platform, and at 80 and above the random roll
                // decides.
                platformType = Platform.PlatformType.PLATFORM_LEFT_RIGHT;

                this.lastWasUpDownPlatform = false;
                this.lastWasChopper = false;
                this.lastWasDropPlatform = false;
            }
            else if (this.lastWasChopper && currentScore < 80)
            {
                platformType = Platform.PlatformType.PLATFORM_FALL;

                this.lastWasUpDownPlatform = false;
                this.lastWasChopper = false;
                this.lastWasDropPlatform = true;
            }
            else if (randNum == 0 || randNum == 1)
            {
                // Out of 12 rolls: 0–1 up-down (2 in 12), 2–4 left-right (3 in 12), 5 fall (1 in
                // 12), and 6–11 (6 in 12) go to the last block.
                platformType = Platform.PlatformType.PLATFORM_UP_DOWN;
                this.lastWasUpDownPlatform = true;
                this.lastWasChopper = false;
                this.lastWasDropPlatform = false;
            }
            else if (randNum == 2 || randNum == 3 || randNum == 4)
            {
                platformType = Platform.PlatformType.PLATFORM_LEFT_RIGHT;
                this.lastWasUpDownPlatform = false;
                this.lastWasChopper = false;
                this.lastWasDropPlatform = false;
            }
            else if (randNum == 5)
            {
                platformType = Platform.PlatformType.PLATFORM_FALL;
                this.lastWasUpDownPlatform = false;
                this.lastWasChopper = false;
                this.lastWasDropPlatform = true;
            }
            else
            {
                // Every roll that reaches here is at least 6. A chopper is only considered right
                // after an up-down platform and when the previous add was not a ground segment.
                if (randNum >= 6 && this.lastWasUpDownPlatform && !lastWasGroundAdded)
                {
                    // The chopper needs a score above 1 and a best score above the introduction
                    // threshold. It returns early, so no platform is added and addPlatformCount
                    // does not advance. The chopper sits 1 above waterLevel and its fly 5 above,
                    // both at the chopper master's z.
                    if (currentScore > 1 && bestScore > GlobalSettings.chopperIntroductionMinimumBestScore)
                    {
                        this.AddChopper(new Vector3(platformPos.x, this.waterLevel + 1f, this.chopperMaster.transform.position.z));
                        this.AddFly(new Vector3(platformPos.x, this.waterLevel + 5f, this.chopperMaster.transform.position.z));
                        this.lastWasUpDownPlatform = false;
                        this.lastWasChopper = true;
                        this.lastWasDropPlatform = false;
                        return;
                    }
                    else
                    {
                        // When the chopper is not yet allowed, a fall platform takes its place.
                        platformType = Platform.PlatformType.PLATFORM_FALL;
                        this.lastWasUpDownPlatform = false;
                        this.lastWasChopper = false;
                        this.lastWasDropPlatform = true;
                    }
                }
                else
                {
                    // Rolls of 6–11 that miss the chopper conditions give another up-down
                    // platform.
                    platformType = Platform.PlatformType.PLATFORM_UP_DOWN;
                    this.lastWasUpDownPlatform = true;
                    this.lastWasChopper = false;
                    this.lastWasDropPlatform = false;
                }
            }
        }

        this.AddMovingPlatform(platformPos, platformType);
    }

    /// <summary>
    /// Places one platform of the given type. lastWasGroundAdded is cleared here, which
    /// AddRandomMovingPlatform checks before offering a chopper. Fall platforms take a random
    /// height from GetRandomFallingPlatformYPos in place of the given y, and the fly and letter
    /// below use that adjusted position.
    /// </summary>
    private void AddMovingPlatform(Vector3 platformPos, Platform.PlatformType platformType)
    {
        this.lastWasGroundAdded = false;

        if (platformType == Platform.PlatformType.PLATFORM_FALL)
        {
            platformPos = new Vector3(platformPos.x, this.GetRandomFallingPlatformYPos(), platformPos.z);
        }

        Vector3 flyPos = new Vector3(platformPos.x, platformPos.y + 0.85f, platformPos.z);
        // The platform slot is filled from the rafter pool, whose index is separate from
        // addPlatformCount. The two wrap independently.
        this.platformBuffer[this.addPlatformCount] = this.GetRafterFromPool();
        this.platformBuffer[this.addPlatformCount].transform.position = platformPos;
        ((Rafter)this.platformBuffer[this.addPlatformCount]).InitPlatform(platformType, currentScore);
        // The fly sits 0.85 above the platform and is passed the platform's transform.
        this.AddFly(flyPos, this.platformBuffer[this.addPlatformCount].transform);

        if (platformType == Platform.PlatformType.PLATFORM_FALL)
        {
            // Fall platforms offer a medium letter 1 below. Up-down platforms offer an easy letter
            // 1.2 right and 4 up. Left-right platforms offer no letter.
            this.AddNextLetter(new Vector3(platformPos.x, platformPos.y - 1f, platformPos.z), LetterDifficulty.LETTER_MEDIUM);
        }
        else if (platformType == Platform.PlatformType.PLATFORM_UP_DOWN)
        {
            this.AddNextLetter(new Vector3(platformPos.x + 1.2f, platformPos.y + 4f, platformPos.z), LetterDifficulty.LETTER_EASY);
        }

        // addPlatformCount is shared with every ground method, so platforms and ground pieces take
        // turns in the same platformBuffer.
        this.addPlatformCount++;
        if (this.addPlatformCount >= this.platformBuffer.Length)
        {
            this.addPlatformCount = 0;
        }
    }

    /// <summary>
    /// Hands out rafters round robin. After rafterPool.Length calls the first rafter is returned
    /// again, even if it is still in the level.
    /// </summary>
    private Rafter GetRafterFromPool()
    {
        Rafter rafter = this.rafterPool[this.rafterPoolCount];

        this.rafterPoolCount++;
        if (this.rafterPoolCount >= this.rafterPool.Length)
        {
            this.rafterPoolCount = 0;
        }

        return rafter;
    }

    /// <summary>
    /// Round-robin cloud pool, with the same wrap rule as the rafter pool.
    /// </summary>
    private Cloud GetCloudFromPool()
    {
        Cloud cloud = this.cloudPool[this.cloudPoolCount];

        this.cloudPoolCount++;
        if (this.cloudPoolCount >= this.cloudPool.Length)
        {
            this.cloudPoolCount = 0;
        }

        return cloud;
    }

    /// <summary>
    /// Returns the next middle park piece and flips altTreeToggle on each call, showing child 0 or
    /// child 1 and hiding the other. Consecutive park middles therefore alternate their two
    /// variants. Each pooled ground must have at least two children.
    /// </summary>
    private Ground GetParkGroundFromPool()
    {
        Ground ground = this.parkGroundPool[this.parkGroundPoolCount];

        this.parkGroundPoolCount++;
        if (this.parkGroundPoolCount >= this.parkGroundPool.Length)
        {
            this.parkGroundPoolCount = 0;
        }

        if (this.altTreeToggle)
        {
            Helpers.ShowItem(ground.transform.GetChild(0));
            Helpers.HideItem(ground.transform.GetChild(1));
            this.altTreeToggle = false;
        }
        else
        {
            Helpers.HideItem(ground.transform.GetChild(0));
            Helpers.ShowItem(ground.transform.GetChild(1));
            this.altTreeToggle = true;
        }

        return ground;
    }

    /// <summary>
    /// Round-robin pools for the park end pieces: the LHS pool opens a park section and the RHS
    /// pool closes it.
    /// </summary>
    private Ground GetParkGroundLHSFromPool()
    {
        Ground ground = this.parkGroundPoolLHS[this.parkGroundPoolLHSCount];

        this.parkGroundPoolLHSCount++;
        if (this.parkGroundPoolLHSCount >= this.parkGroundPoolLHS.Length)
        {
            this.parkGroundPoolLHSCount = 0;
        }

        return ground;
    }

    private Ground GetParkGroundRHSFromPool()
    {
        Ground ground = this.parkGroundPoolRHS[this.parkGroundPoolRHSCount];

        this.parkGroundPoolRHSCount++;
        if (this.parkGroundPoolRHSCount >= this.parkGroundPoolRHS.Length)
        {
            this.parkGroundPoolRHSCount = 0;
        }

        return ground;
    }

    /// <summary>
    /// Lake pieces: LHS for segment 0, the plain pool for middle segments, and RHS for the final
    /// segment.
    /// </summary>
    private Ground GetLakeGroundLHSFromPool()
    {
        Ground ground = this.lakeGroundPoolLHS[this.lakeGroundPoolLHSCount];

        this.lakeGroundPoolLHSCount++;
        if (this.lakeGroundPoolLHSCount >= this.lakeGroundPoolLHS.Length)
        {
            this.lakeGroundPoolLHSCount = 0;
        }

        return ground;
    }

    private Ground GetLakeGroundFromPool()
    {
        Ground ground = this.lakeGroundPool[this.lakeGroundPoolCount];

        this.lakeGroundPoolCount++;
        if (this.lakeGroundPoolCount >= this.lakeGroundPool.Length)
        {
            this.lakeGroundPoolCount = 0;
        }

        return ground;
    }

    private Ground GetLakeGroundRHSFromPool()
    {
        Ground ground = this.lakeGroundPoolRHS[this.lakeGroundPoolRHSCount];

        this.lakeGroundPoolRHSCount++;
        if (this.lakeGroundPoolRHSCount >= this.lakeGroundPoolRHS.Length)
        {
            this.lakeGroundPoolRHSCount = 0;
        }

        return ground;
    }

    /// <summary>
    /// Tall-building pieces used by AddBuilding, following the same LHS, middle and RHS split.
    /// </summary>
    private Ground GetGroundFromPool()
    {
        Ground ground = this.groundPool[this.groundPoolCount];

        this.groundPoolCount++;
        if (this.groundPoolCount >= this.groundPool.Length)
        {
            this.groundPoolCount = 0;
        }

        return ground;
    }

    private Ground GetGroundLHSFromPool()
    {
        Ground ground = this.groundPoolLHS[this.groundPoolLHSCount];

        this.groundPoolLHSCount++;
        if (this.groundPoolLHSCount >= this.groundPoolLHS.Length)
        {
            this.groundPoolLHSCount = 0;
        }

        return ground;
    }

    private Ground GetGroundRHSFromPool()
    {
        Ground ground = this.groundPoolRHS[this.groundPoolRHSCount];

        this.groundPoolRHSCount++;
        if (this.groundPoolRHSCount >= this.groundPoolRHS.Length)
        {
            this.groundPoolRHSCount = 0;
        }

        return ground;
    }

    /// <summary>
    /// Short-building pieces used by AddShortBuilding, each pool wrapping on its own counter.
    /// </summary>
    private Ground GetShortBuildingFromPool()
    {
        Ground ground = this.shortBuildingPool[this.shortBuildingPoolCount];

        this.shortBuildingPoolCount++;
        if (this.shortBuildingPoolCount >= this.shortBuildingPool.Length)
        {
            this.shortBuildingPoolCount = 0;
        }

        return ground;
    }

    private Ground GetShortBuildingLHSFromPool()
    {
        Ground ground = this.shortBuildingPoolLHS[this.shortBuildingPoolLHSCount];

        this.shortBuildingPoolLHSCount++;
        if (this.shortBuildingPoolLHSCount >= this.shortBuildingPoolLHS.Length)
        {
            this.shortBuildingPoolLHSCount = 0;
        }

        return ground;
    }

    private Ground GetShortBuildingRHSFromPool()
    {
        Ground ground = this.shortBuildingPoolRHS[this.shortBuildingPoolRHSCount];

        this.shortBuildingPoolRHSCount++;
        if (this.shortBuildingPoolRHSCount >= this.shortBuildingPoolRHS.Length)
        {
            this.shortBuildingPoolRHSCount = 0;
        }

        return ground;
    }

    /// <summary>
    /// Decides whether the next section is a lake, and sets lakeMode to true whenever it returns
    /// true, so a true result commits to a lake. The random chance switches from the beginner value
    /// to the medium value once the score passes mediumDifficultyScore.
    /// </summary>
    private bool ShouldAddLake()
    {
        int chosenChance = GlobalSettings.addLakeChanceBeginnerMode;
        if (currentScore > GlobalSettings.mediumDifficultyScore)
        {
            chosenChance = GlobalSettings.addLakeChanceMediumMode;
        }

        // The first lake of a run is forced while the HASSEENLAKE key is absent.
        // hasAddedLakeFirstTime limits this to one forced lake per GamePlay instance, and the key
        // is not written here.
        if (!PlayerPrefs.HasKey("HASSEENLAKE") && !hasAddedLakeFirstTime)
        {
            hasAddedLakeFirstTime = true;
            this.lakeMode = true;
            this.forceAddLakeCounter = 0;
            return true;
        }

        // Random.Range(0, n) == 1 gives 1 chance in n, and never fires when n is 1 or less.
        // Otherwise the per-run counter or the GlobalSettings counter reaching its max forces a
        // lake. For example, with forceAddLakeMax 3, misses move the counter 0→1→2→3 and the
        // fourth call returns true. A lake resets both counters.
        if (Random.Range(0, chosenChance) == 1 || this.forceAddLakeCounter >= GlobalSettings.forceAddLakeMax || GlobalSettings.globalForceAddLakeMaxCounter >= GlobalSettings.globalForceAddLakeMax)
        {
            this.lakeMode = true;
            this.forceAddLakeCounter = 0;
            GlobalSettings.globalForceAddLakeMaxCounter = 0;
            return true;
        }

        // A miss advances both counters, so each keeps counting toward its forced lake.
        GlobalSettings.globalForceAddLakeMaxCounter++;
        this.forceAddLakeCounter++;
        return false;
    }

    /// <summary>
    /// Builds one park segment per call, branching on currentGroundSegment. Every piece takes its z
    /// from parkGroundSliceMaster, not from groundPos.
    /// </summary>
    private void AddParkGround(Vector3 groundPos, bool hasWalkingEnemy)
    {
        if (this.currentGroundSegment == 0)
        {
            this.lastLandWasBlank = false;
            this.platformBuffer[this.addPlatformCount] = GetParkGroundLHSFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.parkGroundSliceMaster.transform.position.z);
            Vector3 spawnPos = new Vector3(groundPos.x + 0.9f, groundPos.y + 1.1f, groundPos.z - 0.6f);
            // Fallback chain: first a hard letter near the entrance, then a medium letter further
            // in at height 2.5. If neither is placed, a fly is added instead.
            if (!this.AddNextLetter(spawnPos, LetterDifficulty.LETTER_HARD))
            {
                if (!this.AddNextLetter(new Vector3(groundPos.x + 3.75f, groundPos.y + 2.5f, groundPos.z - 0.1f), LetterDifficulty.LETTER_MEDIUM))
                {
                    this.AddFly(new Vector3(groundPos.x + 1.5f, groundPos.y + 4f, groundPos.z - 0.1f));
                }
            }
            // A shark is placed just below the park entrance.
            this.AddParkShark(new Vector3(groundPos.x + 0.3f, groundPos.y - 1.3f, groundPos.z - 0.6f));
        }
        else if (this.currentGroundSegment == this.groundSegmentsLength - 2)
        {
            // The second-to-last segment uses a plain middle piece and only spawns fire, and only
            // once addedDoubleBoostBefore is set.
            this.platformBuffer[this.addPlatformCount] = GetParkGroundFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.parkGroundSliceMaster.transform.position.z);
            // Rolls 5–9 pass, a 1 in 2 chance.
            if (this.addedDoubleBoostBefore && Random.Range(0, 10) >= 5)
            {
                this.AddFire(new Vector3(groundPos.x + 1f, groundPos.y + parkFireYOffset, this.fireMaster.transform.position.z), true);
            }
        }
        else if (this.currentGroundSegment == this.groundSegmentsLength - 1)
        {
            // The mystery trigger is moved onto this segment only when its show chance says so.
            // Otherwise it stays where it was.
            if (this.mysteryFrogTriggerShowChances[skinnyNumber].ShouldBeShownNow())
            {
                this.mysterySkinnyTrigger.position = new Vector3(groundPos.x + mysteryTrigger39XOffset, groundPos.y + mysteryTrigger39YOffset, this.mysterySkinnyTrigger.position.z);
            }
            this.platformBuffer[this.addPlatformCount] = GetParkGroundRHSFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.parkGroundSliceMaster.transform.position.z);
            this.segmentNextLand = this.segmentsAdded + Random.Range(4, 7);

            this.addingGroundSection = false;
            // A boost sits 0.8 left of the right end. lastWasParkBoost then makes the next moving
            // platform a fall platform while the score is under 50.
            this.AddBoost(new Vector3(groundPos.x - 0.8f, groundPos.y + boostYOffset, this.boostMaster.transform.position.z));
            this.parkMode = false;
            this.lastWasParkBoost = true;
            this.addedParkOnceBefore = true;

            // A lake makes the very next segment land (segmentsAdded + 1). Otherwise
            // Random.Range(4, 7) leaves a gap of 4, 5 or 6 segments.
            if (this.ShouldAddLake())
            {
                this.segmentNextLand = this.segmentsAdded + 1;
            }
            else
            {
                this.segmentNextLand = this.segmentsAdded + Random.Range(4, 7);
            }
            this.addingGroundSection = false;
        }
        else
        {
            // Segment 1 spawns nothing and leaves lastLandWasBlank as set by segment 0, which is
            // false.
            if (this.currentGroundSegment == 1)
            {
            }
            else if (this.currentGroundSegment == 2)
            {
                // At or below the medium score, segment 2 stays blank. That marks
                // lastLandWasBlank, so a roll of 0–2 on segment 3 produces a snake.
                if (currentScore > GlobalSettings.mediumDifficultyScore)
                {
                    // Above medium score, segment 2 rolls 0–3 for a snake, 4–7 for a spider and
                    // anything higher for fire.
                    int rng = Random.Range(0, 10);
                    if (rng <= 3)
                    {
                        this.AddSnake(new Vector3(groundPos.x, groundPos.y + snakeYOffset, this.snakeMaster.transform.position.z));
                        this.lastLandWasBlank = false;
                    }
                    else if (rng <= 7)
                    {
                        this.AddSpider(new Vector3(groundPos.x, groundPos.y + spiderYOffset, this.spiderMaster.transform.position.z));
                        this.lastLandWasBlank = false;
                    }
                    else
                    {
                        this.AddFire(new Vector3(groundPos.x, groundPos.y + parkFireYOffset, this.fireMaster.transform.position.z), true);
                        this.lastLandWasBlank = false;
                    }
                }
                else
                {
                    this.lastLandWasBlank = true;
                }
            }
            else
            {
                // Rolls run 0–13 below medium score, 0–11 at medium, and 0–9 above hard. 3–6 gives a
                // spider, 7 fire, 8 and up a blank segment. Below medium that is 4 in 14 spider and
                // 1 in 14 fire.
                int randNum = 0;
                if (currentScore > GlobalSettings.hardDifficultyScore)
                {
                    randNum = Random.Range(0, 10);
                }
                else if (currentScore > GlobalSettings.mediumDifficultyScore)
                {
                    randNum = Random.Range(0, 12);
                }
                else
                {
                    randNum = Random.Range(0, 14);
                }

                // Rolls 0–2 give a snake only after a blank segment. Otherwise this segment
                // becomes blank, so a later 0–2 roll can then give a snake.
                if (randNum <= 2)
                {
                    if (this.lastLandWasBlank)
                    {
                        this.AddSnake(new Vector3(groundPos.x, groundPos.y + snakeYOffset, this.snakeMaster.transform.position.z));
                        this.lastLandWasBlank = false;
                    }
                    else
                    {
                        this.lastLandWasBlank = true;
                    }
                }
                else if (randNum <= 6)
                {
                    this.AddSpider(new Vector3(groundPos.x, groundPos.y + spiderYOffset, this.spiderMaster.transform.position.z));
                    this.lastLandWasBlank = false;
                }
                else if (randNum <= 7)
                {
                    this.AddFire(new Vector3(groundPos.x, groundPos.y + parkFireYOffset, this.fireMaster.transform.position.z), true);
                    this.lastLandWasBlank = false;
                }
                else
                {
                    this.lastLandWasBlank = true;
                }
            }

            // Middle segments, including blank ones, use the alternating park piece from
            // GetParkGroundFromPool.
            this.platformBuffer[this.addPlatformCount] = GetParkGroundFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.parkGroundSliceMaster.transform.position.z);
        }

        // Runs for every branch: advances the shared buffer slot and the segment index, and marks
        // ground as the last thing added.
        this.addPlatformCount++;
        this.currentGroundSegment++;
        this.lastWasGroundAdded = true;
        if (this.addPlatformCount >= this.platformBuffer.Length)
        {
            this.addPlatformCount = 0;
        }
    }

    /// <summary>
    /// Builds one lake segment per call. A croc guards the entrance, and the end records
    /// segmentLastLake, which forces up-down platforms for the next few segments.
    /// </summary>
    private void AddLakeGround(Vector3 groundPos)
    {
        if (this.currentGroundSegment == 0)
        {
            this.lastLandWasBlank = false;
            this.lastWasCrab = false;
            this.platformBuffer[this.addPlatformCount] = GetLakeGroundLHSFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.lakeGroundSliceMaster.transform.position.z);
            // The croc is offset 0.3 into the segment, at crocYOffset and the croc master's z.
            this.AddCroc(new Vector3(groundPos.x + 0.3f, groundPos.y + crocYOffset, this.crocMaster.transform.position.z));
        }
        else if (this.currentGroundSegment == this.groundSegmentsLength - 1)
        {
            this.platformBuffer[this.addPlatformCount] = GetLakeGroundRHSFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.lakeGroundSliceMaster.transform.position.z);
            // segmentLastLake holds the segmentsAdded value here. For example, 30 makes
            // AddRandomMovingPlatform choose up-down while segmentsAdded is 30 to 33.
            this.segmentNextLand = this.segmentsAdded + Random.Range(4, 7);
            this.addingGroundSection = false;
            this.lakeMode = false;
            this.segmentLastLake = this.segmentsAdded;
        }
        else
        {
            // Segments 1, 2 and the second-to-last spawn nothing and mark themselves blank.
            if (this.currentGroundSegment == 1 || this.currentGroundSegment == 2)
            {
                this.lastLandWasBlank = true;
            }
            else if (this.currentGroundSegment == this.groundSegmentsLength - 2)
            {
                this.lastLandWasBlank = true;
            }
            else
            {
                int randNum = 0;
                if (currentScore > GlobalSettings.hardDifficultyScore)
                {
                    randNum = Random.Range(0, 10);
                }
                else if (currentScore > GlobalSettings.mediumDifficultyScore)
                {
                    randNum = Random.Range(0, 12);
                }
                else
                {
                    randNum = Random.Range(0, 14);
                }

                // Rolls 0–2 alternate crab and squid through lastWasCrab. Rolls 3–9 always give a
                // squid, and 10 and above leave the segment blank. Above the hard score the roll
                // tops out at 9, so no segment is blank. Below the medium score it is 3 in 14 crab
                // or squid, 7 in 14 squid and 4 in 14 blank.
                if (randNum <= 2)
                {
                    if (!this.lastWasCrab)
                    {
                        this.AddCrab(new Vector3(groundPos.x, groundPos.y + crabYOffset, this.crabMaster.transform.position.z));
                        this.lastWasCrab = true;
                    }
                    else
                    {
                        AddSquid(new Vector3(groundPos.x, groundPos.y + squidYOffset, this.squidMaster.transform.position.z));
                        this.lastWasCrab = false;
                    }

                    this.lastLandWasBlank = false;
                }
                else if (randNum <= 9)
                {
                    AddSquid(new Vector3(groundPos.x, groundPos.y + squidYOffset, this.squidMaster.transform.position.z));
                    this.lastWasCrab = false;
                    this.lastLandWasBlank = false;
                }
                else
                {
                    this.lastLandWasBlank = true;
                }
            }

            // Every middle lake segment, blank or not, uses a plain lake piece.
            this.platformBuffer[this.addPlatformCount] = GetLakeGroundFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.lakeGroundSliceMaster.transform.position.z);
        }

        // Shared tail: advances the platform slot and segment index, and marks ground as the last
        // thing added.
        this.addPlatformCount++;
        this.currentGroundSegment++;
        this.lastWasGroundAdded = true;
        if (this.addPlatformCount >= this.platformBuffer.Length)
        {
            this.addPlatformCount = 0;
        }
    }

    /// <summary>
    /// Builds one short-building segment per call, with a cat at the left end. The last segment
    /// clears shortBuildingMode and always leaves a 4 to 6 segment gap, with no lake check.
    /// </summary>
    private void AddShortBuilding(Vector3 groundPos, bool hasWalkingEnemy)
    {
        if (this.currentGroundSegment == 0)
        {
            this.AddCat(new Vector3(groundPos.x + 0.3f, groundPos.y + this.catYOffsetShortBuilding, this.catMaster.transform.position.z));
            this.lastLandWasBlank = false;
            this.platformBuffer[this.addPlatformCount] = GetShortBuildingLHSFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.groundBuildingSliceMaster.transform.position.z);
        }
        else if (this.currentGroundSegment == this.groundSegmentsLength - 1)
        {
            this.platformBuffer[this.addPlatformCount] = GetShortBuildingRHSFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.groundBuildingSliceMaster.transform.position.z);

            this.segmentNextLand = this.segmentsAdded + Random.Range(4, 7);

            this.shortBuildingMode = false;
            this.addingGroundSection = false;
        }
        else
        {
            if (this.currentGroundSegment == 1)
            {
            }
            else if (this.currentGroundSegment == 2)
            {
            }
            else
            {
                // From segment 3 on, steam is added when the roll is under 6, when the previous
                // segment was blank, or when the section is 5 segments long. Otherwise the segment
                // is blank. For example, with length 6, a roll of 7 and a non-blank previous
                // segment, this segment is blank and the next is sure to get steam.
                int rng = Random.Range(0, 10);
                if (rng < 4 || this.lastLandWasBlank)
                {
                    this.AddSteam(new Vector3(groundPos.x, groundPos.y + steamYOffsetShortBuilding, this.steamMaster.transform.position.z));
                    this.lastLandWasBlank = false;
                }
                else if (rng == 4 || rng == 5)
                {
                    this.AddSteam(new Vector3(groundPos.x, groundPos.y + steamYOffsetShortBuilding, this.steamMaster.transform.position.z));
                    this.lastLandWasBlank = false;
                }
                else if (this.groundSegmentsLength == 5)
                {
                    if (rng >= 8)
                    {
                        this.AddSteam(new Vector3(groundPos.x, groundPos.y + steamYOffsetShortBuilding, this.steamMaster.transform.position.z));
                    }
                    else
                    {
                        this.AddSteam(new Vector3(groundPos.x, groundPos.y + steamYOffsetShortBuilding, this.steamMaster.transform.position.z));
                    }
                    this.lastLandWasBlank = false;
                }
                else
                {
                    this.lastLandWasBlank = true;
                }
            }

            // Middle segments, including 1 and 2, which spawn nothing, use the plain
            // short-building piece.
            this.platformBuffer[this.addPlatformCount] = GetShortBuildingFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.groundBuildingSliceMaster.transform.position.z);
        }

        // Shared tail: advances the platform slot and segment index, and marks ground as the last
        // thing added.
        this.addPlatformCount++;
        this.currentGroundSegment++;
        this.lastWasGroundAdded = true;
        if (this.addPlatformCount >= this.platformBuffer.Length)
        {
            this.addPlatformCount = 0;
        }
    }

    /// <summary>
    /// Builds one tall-building segment per call. On segment 0 it can reveal the UFO trigger, sets
    /// lastWasTallBuilding, and places a cat at the left end. On the last segment it offers an easy
    /// letter and decides whether a lake follows.
    /// </summary>
    private void AddBuilding(Vector3 groundPos, bool hasWalkingEnemy)
    {
        if (this.currentGroundSegment == 0)
        {
            // The UFO trigger is placed only while its frames are hidden and its show chance
            // passes. ShowFirst then makes it visible, so a later building start does not move it
            // while it is shown.
            if (this.mysteryUfoFrames.hidden)
            {
                if (this.mysteryFrogTriggerShowChances[xenoNumber].ShouldBeShownNow())
                {
                    this.mysteryUfoGroupTrigger.position = new Vector3(groundPos.x, groundPos.y + mysteryTrigger42YOffset, groundPos.z);
                    this.mysteryUfoFrames.ShowFirst();
                }
            }

            this.lastWasTallBuilding = true;
            this.AddCat(new Vector3(groundPos.x + 0.3f, groundPos.y + this.catYOffset, this.catMaster.transform.position.z));
            this.lastLandWasBlank = false;
            this.platformBuffer[this.addPlatformCount] = GetGroundLHSFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.groundBuildingSliceMaster.transform.position.z);
        }
        else if (this.currentGroundSegment == this.groundSegmentsLength - 1)
        {
            this.platformBuffer[this.addPlatformCount] = GetGroundRHSFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.groundBuildingSliceMaster.transform.position.z);
            // The easy letter 3 above the roof is only offered when not in short-building mode.
            if (!this.shortBuildingMode)
            {
                this.AddNextLetter(new Vector3(groundPos.x, groundPos.y + 3f, groundPos.z - 0.1f), LetterDifficulty.LETTER_EASY);
            }
          
            // A lake makes the next segment land immediately. Otherwise Random.Range(4, 7) leaves
            // a gap of 4 to 6 segments.
            if (this.ShouldAddLake())
            {
                this.segmentNextLand = this.segmentsAdded + 1;
            }
            else
            {
                this.segmentNextLand = this.segmentsAdded + Random.Range(4, 7);
            }

            this.addingGroundSection = false;
        }
        else
        {
            if (this.currentGroundSegment == 1)
            {
            }
            else if (this.currentGroundSegment == 2)
            {
            }
            else
            {
                // Uses the same steam rule as the short building, but with steamYOffset: steam on
                // rolls under 6, after a blank segment, or when the section is 5 long. Otherwise
                // the segment is blank.
                int rng = Random.Range(0, 10);
                if (rng < 4 || lastLandWasBlank)
                {
                    this.AddSteam(new Vector3(groundPos.x, groundPos.y + steamYOffset, this.steamMaster.transform.position.z));
                    this.lastLandWasBlank = false;
                }
                else if (rng == 4 || rng == 5)
                {
                    this.AddSteam(new Vector3(groundPos.x, groundPos.y + steamYOffset, this.steamMaster.transform.position.z));
                    this.lastLandWasBlank = false;
                }
                else if (this.groundSegmentsLength == 5)
                {
                    this.AddSteam(new Vector3(groundPos.x, groundPos.y + steamYOffset, this.steamMaster.transform.position.z));
                    this.lastLandWasBlank = false;
                }
                else
                {
                    this.lastLandWasBlank = true;
                }
            }

            // All middle segments use the plain tall-building piece from GetGroundFromPool.
            this.platformBuffer[this.addPlatformCount] = GetGroundFromPool();
            this.platformBuffer[this.addPlatformCount].transform.position = new Vector3(groundPos.x, groundPos.y, this.groundBuildingSliceMaster.transform.position.z);
        }

        // Shared tail: advances the platform slot and segment index, and marks ground as the last
        // thing added.
        this.addPlatformCount++;
        this.currentGroundSegment++;
        this.lastWasGroundAdded = true;
        if (this.addPlatformCount >= this.platformBuffer.Length)
        {
            this.addPlatformCount = 0;
        }
    }

    #endregion
}

namespace Siemens.Welrator.Hmi.WinCCIDB.Common
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Siemens.Automation.UI.Controls;
    using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;

    #endregion

    /// <summary>
    /// Grid logic for link items.
    /// </summary>
    internal class LinkTopologyGrid
    {
        #region Members

        #region Enums

        /// <summary>
        /// State of one grid cell. Where a horizontal and a vertical line meet, the cell becomes
        /// CrossSection. A path corner is Bend, and no other line may pass through a Bend cell.
        /// </summary>
        private enum GridPointState
        {
            None = 0,
            Horizontal = 1,
            Vertical = 2,
            CrossSection = 3,
            Bend = 4
        }

        #endregion

        #region Constructors and Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="LinkTopologyGrid"/> class.
        /// </summary>
        internal LinkTopologyGrid()
        {
            // The outer list holds columns and the inner lists hold rows, so cells are addressed
            // as [x][y]. All columns keep the same length, which GridRowCount relies on by reading
            // column 0.
            this.m_LinksGrid = new List<List<GridPointState>>();

            // Resize and refresh default to no-ops so the grid works before a host assigns them.
            // Adding a column defaults to growing this grid by one column.
            this.ElementResize = new IncreaseElementSizeCallback(
                delegate
                {
                    return;
                });

            this.GridRefresh = new RefreshGridCallback(
                delegate
                {
                    return;
                });

            this.IncrementGridColumn = new IncrementColumnCountCallback(
                delegate
                {
                    this.IncrementDimensions(1, 0);
                });

            this.IncrementDimensions(ConstantMembers.DefaultColumnCount, ConstantMembers.DefaultRowCount);
            // No resize is recorded yet, so the first failed GetLinkPath may take any fallback.
            this.m_IncrType = IncrementType.None;
        }
        #endregion

        #region Delegates

        /// <summary>
        /// Callback for Element size increments.
        /// </summary>
        /// <param name="position">The position.</param>
        internal delegate void IncreaseElementSizeCallback(Point position);

        /// <summary>
        /// Callback for refreshing the Grid View.
        /// </summary>
        internal delegate void RefreshGridCallback();

        /// <summary>
        /// Callback for incrementing Grid size.
        /// </summary>
        internal delegate void IncrementColumnCountCallback();
        #endregion

        #region Enumerations
        /// <summary>
        /// Type of grid modifications.
        /// </summary>
        internal enum IncrementType
        {
            /// <summary>
            /// Provider resized.
            /// </summary>
            Provider,

            /// <summary>
            /// Consumer resized.
            /// </summary>
            Consumer,

            /// <summary>
            /// Grid resized.
            /// </summary>
            Grid,

            /// <summary>
            /// Default grid size.
            /// </summary>
            None
        }
        #endregion

        #region Fields
        /// <summary>
        /// The link points grid.
        /// </summary>
        private List<List<GridPointState>> m_LinksGrid;

        /// <summary>
        /// Stores last grid modification.
        /// </summary>
        internal IncrementType m_IncrType;

        /// <summary>
        /// Callback for element resize.
        /// </summary>
        internal IncreaseElementSizeCallback ElementResize;

        /// <summary>
        /// Callback for grid refresh.
        /// </summary>
        internal RefreshGridCallback GridRefresh;

        /// <summary>
        /// Callback for grid resize.
        /// </summary>
        internal IncrementColumnCountCallback IncrementGridColumn;
        #endregion

        #endregion

        #region Properties
        /// <summary>
        /// Gets the grid row count.
        /// </summary>
        /// <value>The grid row count.</value>
        internal int GridRowCount
        {
            get
            {
                // Column 0 stands for every column, since IncrementDimensions always gives all
                // columns the same row count.
                if (this.m_LinksGrid.Count > 0 && this.m_LinksGrid[0] != null)
                {
                    return this.m_LinksGrid[0].Count;
                }

                return 0;
            }
        }

        /// <summary>
        /// Gets the grid columns count.
        /// </summary>
        /// <value>The grid columns count.</value>
        internal int GridColumnCount
        {
            get
            {
                if (this.m_LinksGrid != null)
                {
                    return this.m_LinksGrid.Count;
                }

                return 0;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the default Link Path and inserts intermediate points.
        /// </summary>
        /// <param name="providerElement">The provider element.</param>
        /// <param name="consumerElement">The consumer element.</param>
        /// <param name="linkPathPoints">The link path points.</param>
        /// <returns>True or False depending on successful Grid entry.</returns>
        internal bool GetLinkPath(ElementBase providerElement, ElementBase consumerElement, ref Point[] linkPathPoints)
        {
            // Returns true only when a path was found and marked on the grid. Every fallback below
            // resizes an element or the grid, refreshes and returns false, so the caller is
            // expected to call again after the refresh.
            if (providerElement == null || consumerElement == null)
            {
                return false;
            }

            IEnumerable<Point> prov = providerElement.AvailablePositions;
            IEnumerable<Point> cons = consumerElement.AvailablePositions;

            Point end = Point.Empty;
            Point start = Point.Empty;

            try
            {
                // Element positions are in pixels, and dividing by GridSpacing gives the grid row.
                // An empty provider set makes First throw InvalidOperationException, which the
                // catch turns into false.
                int i = (prov.First().Y / ConstantMembers.GridSpacing);

                for (; i < this.GridRowCount; i++)
                {
                    int j = i;

                    for (int k = 0; k < cons.Count(); k++)
                    {
                        int l = cons.ElementAt(k).Y / ConstantMembers.GridSpacing;
                        int[] firstBends = this.PossibleFirstBends(j);

                        // Skipping j == l keeps the two bends on different rows, which
                        // CalculateLinkPath requires anyway. Paths always run from column 0 to the
                        // last column.
                        if (j != l && firstBends.Length != 0 && this.CalculateLinkPath(new Point(0, j), new Point(this.GridColumnCount - 1, l), ref linkPathPoints))
                        {
                            linkPathPoints[ConstantMembers.ProviderPointIndex] = new Point(0, j);
                            // The copy keeps grid units before scaling, because
                            // SpecifyLinkPathPoints indexes cells while the Contains checks
                            // compare pixel positions. linkPathPoints must hold exactly four
                            // points; a longer array makes CopyTo throw ArgumentException, caught
                            // below as false.
                            Point[] temp = new Point[4];
                            linkPathPoints.CopyTo(temp, 0);

                            for (int m = 0; linkPathPoints.Length == 4 && m < 4; m++)
                            {
                                // Example: with a GridSpacing of 20, cell (3, 5) becomes pixel
                                // (60, 100).
                                linkPathPoints[m].X = linkPathPoints[m].X * ConstantMembers.GridSpacing;
                                linkPathPoints[m].Y = linkPathPoints[m].Y * ConstantMembers.GridSpacing;
                            }

                            // The search may have moved the consumer point to another row, so both
                            // ends are checked against the element positions before the grid is
                            // marked.
                            if (prov.Contains(linkPathPoints[ConstantMembers.ProviderPointIndex]) && cons.Contains(linkPathPoints[ConstantMembers.ConsumerPointIndex]) &&
                                this.SpecifyLinkPathPoints(temp[ConstantMembers.ProviderPointIndex], temp[ConstantMembers.FirstBendIndex], temp[ConstantMembers.SecondBendIndex], temp[ConstantMembers.ConsumerPointIndex]))
                            {
                                return true;
                            }
                            else
                            {
                                // Only the first rejected candidate is kept, and a Y of zero in
                                // both means none is recorded yet. start holds the consumer point
                                // and end holds the provider point, both in pixels.
                                if (start.Y == 0 && end.Y == 0)
                                {
                                    start = linkPathPoints[ConstantMembers.ConsumerPointIndex];
                                    end = linkPathPoints[ConstantMembers.ProviderPointIndex];
                                }
                            }
                        }
                    }
                }

                // When the recorded consumer point lies on the consumer's bottom edge, the
                // consumer is resized. The next rule does the same for the provider.
                if (prov.Contains(end) && consumerElement.Bottom == start.Y)
                {
                    return this.ModifyElement(cons, IncrementType.Consumer);
                }

                if (cons.Contains(start) && providerElement.Bottom == end.Y)
                {
                    return this.ModifyElement(prov, IncrementType.Provider);
                }

                // These two rules skip the element recorded in m_IncrType, so they do not resize
                // the same element twice in a row.
                if (prov.Contains(end) && this.m_IncrType != IncrementType.Consumer)
                {
                    return this.ModifyElement(cons, IncrementType.Consumer);
                }

                if (cons.Contains(start) && this.m_IncrType != IncrementType.Provider)
                {
                    return this.ModifyElement(prov, IncrementType.Provider);
                }

                // A column is added only when the last change was not a grid change, so two
                // failures in a row never add two columns.
                if (this.m_IncrType != IncrementType.Grid)
                {
                    this.m_IncrType = IncrementType.Grid;

                    this.IncrementGridColumn();
                    this.GridRefresh();

                    return false;
                }

                // The consumer is resized when its recorded point is closer to its bottom edge
                // than the provider's, or when it has fewer positions. Otherwise the provider is
                // resized.
                if ((start.Y != 0 && end.Y != 0 &&
                    Math.Abs(start.Y - consumerElement.Bottom) < Math.Abs(end.Y - providerElement.Bottom)) ||
                    cons.Count() < prov.Count())
                {
                    return this.ModifyElement(cons, IncrementType.Consumer);
                }
                else if ((start.Y != 0 && end.Y != 0 &&
                    Math.Abs(end.Y - providerElement.Bottom) < Math.Abs(start.Y - consumerElement.Bottom)) ||
                    prov.Count() <= cons.Count())
                {
                    return this.ModifyElement(prov, IncrementType.Provider);
                }

                if (this.m_IncrType != IncrementType.None)
                {
                    this.m_IncrType = IncrementType.None;

                    this.GridRefresh();

                    return false;
                }

                MessageBox.Show(
                    Resources.MM_GraphicalLinksMaxWarnResX,
                    string.Empty,
                    Resources.COM_WarningResX,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            catch (Exception exc)
            {
                // A grid index past the edge throws ArgumentOutOfRangeException, which is an
                // ArgumentException, so a path running off the grid yields false. Other exceptions
                // are wrapped with this type's name.
                if (exc is ArgumentException ||
                    exc is InvalidCastException ||
                    exc is RankException ||
                    exc is OverflowException ||
                    exc is ArrayTypeMismatchException ||
                    exc is InvalidOperationException)
                {
                    return false;
                }
                else
                {
                    throw new IdbcsException(this.GetType().ToString(), exc);
                }
            }

            return false;
        }

        /// <summary>
        /// Increments the dimensions.
        /// </summary>
        /// <param name="colCount">The column count.</param>
        /// <param name="rowCount">The row count.</param>
        /// <returns>True or False depending on successful Increment.</returns>
        internal bool IncrementDimensions(int colCount, int rowCount)
        {
            // Columns are added first, each filled to the current height of column 0. Then
            // rowCount rows go onto every column, so all columns stay the same length. Example: a
            // 3x4 grid with (1, 2) becomes 4x6.
            for (int i = 0; i < colCount; i++)
            {
                List<GridPointState> column = new List<GridPointState>();

                if (this.m_LinksGrid.Count > 0)
                {
                    for (int j = 0; j < this.m_LinksGrid[0].Count; j++)
                    {
                        column.Add(GridPointState.None);
                    }
                }

                this.m_LinksGrid.Add(column);
            }

            for (int i = 0; i < this.m_LinksGrid.Count; i++)
            {
                for (int j = 0; j < rowCount; j++)
                {
                    this.m_LinksGrid[i].Add(GridPointState.None);
                }
            }

            return true;
        }

        /// <summary>
        /// Resets the link paths.
        /// </summary>
        /// <returns>True or False depending on successful Refresh.</returns>
        internal bool RestoreLinkPaths()
        {
            // Clears every cell to None but keeps the dimensions. Returns false only when there is
            // no grid.
            if (null != this.m_LinksGrid)
            {
                for (int i = 0; i < this.m_LinksGrid.Count; i++)
                {
                    if (this.m_LinksGrid[i] != null)
                    {
                        for (int j = 0; j < this.m_LinksGrid[i].Count; j++)
                        {
                            this.m_LinksGrid[i][j] = GridPointState.None;
                        }
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Resets the grid to default dimensions.
        /// </summary>
        /// <returns>True or False depending on successful Grid reset.</returns>
        internal bool ResetGrid()
        {
            // Drops every cell and added column and rebuilds at the default size. m_IncrType is
            // not changed.
            this.m_LinksGrid = new List<List<GridPointState>>();
            return this.IncrementDimensions(ConstantMembers.DefaultColumnCount, ConstantMembers.DefaultRowCount);
        }

        /// <summary>
        /// Removes unused columns from the grid.
        /// </summary>
        /// <returns>The Count of columns removed.</returns>
        internal int GetVacantColumnCount()
        {
            // Leading columns are trimmed only while the grid is wider than the default.
            if (this.GridColumnCount > ConstantMembers.DefaultColumnCount)
            {
                int columnsToRemove = 0;

                // Column 0 and row 0 are not scanned. The loop finds the first column holding a
                // Vertical, CrossSection or Bend cell.
                for (int i = 1; i < this.m_LinksGrid.Count && columnsToRemove == 0; i++)
                {
                    for (int j = 1; j < this.m_LinksGrid[i].Count; j++)
                    {
                        if (this.m_LinksGrid[i][j] != GridPointState.Horizontal && this.m_LinksGrid[i][j] != GridPointState.None)
                        {
                            columnsToRemove = i;
                            break;
                        }
                    }
                }

                // One column less is removed, so the found column ends up at index 1. Example: a
                // first such column at 4 removes columns 0 to 2 and returns 3. When none is found,
                // or it is found at 1, nothing is removed.
                columnsToRemove--;

                if (columnsToRemove > 0)
                {
                    this.m_LinksGrid.RemoveRange(0, columnsToRemove);
                    return columnsToRemove;
                }
            }

            return 0;
        }

        /// <summary>
        /// Tests link paths exactly 2 bends away
        /// </summary>
        /// <param name="initialPosition">The initial position.</param>
        /// <param name="finalPosition">The final position.</param>
        /// <param name="linkPathPoints">The link path points.</param>
        /// <returns>True or False depending whether link path exist or not</returns>
        private bool CalculateLinkPath(Point initialPosition, Point finalPosition, ref Point[] linkPathPoints)
        {
            // A path has exactly two bends: horizontal from the start to the first bend, vertical
            // to the second bend, then horizontal to the end.
            int[] firstBends = this.PossibleFirstBends(initialPosition.Y);

            if (firstBends.Length == 0)
            {
                return false;
            }

            if (this.CheckForFirstBendPoint(firstBends, initialPosition.Y, finalPosition, ref linkPathPoints))
            {
                linkPathPoints[ConstantMembers.ProviderPointIndex] = initialPosition;

                // Paths with a zero-length segment are rejected, so every segment handed to
                // SpecifyGridPoints has distinct ends. A rejected path leaves all four points at
                // (0, 0).
                if (linkPathPoints[ConstantMembers.ProviderPointIndex].X == linkPathPoints[ConstantMembers.FirstBendIndex].X ||
                    linkPathPoints[ConstantMembers.FirstBendIndex].Y == linkPathPoints[ConstantMembers.SecondBendIndex].Y ||
                    linkPathPoints[ConstantMembers.SecondBendIndex].X == linkPathPoints[ConstantMembers.ConsumerPointIndex].X)
                {
                    linkPathPoints[ConstantMembers.ProviderPointIndex] = linkPathPoints[ConstantMembers.FirstBendIndex] = linkPathPoints[ConstantMembers.SecondBendIndex] = linkPathPoints[ConstantMembers.ConsumerPointIndex] = new Point(0, 0);
                    return false;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Searches all possible bend points for first bend.
        /// </summary>
        /// <param name="initialY">The initial Y coordinate.</param>
        /// <returns>The points where grid is free.</returns>
        private int[] PossibleFirstBends(int initialY)
        {
            List<int> bendPositions = new List<int>();

            // Column 0 and the last column are the element edges and are never bend candidates.
            // The walk along the row stops at the first Bend, Horizontal or CrossSection cell,
            // since the first segment could not pass it. Vertical cells can be crossed but not
            // bent at.
            for (int i = 1; i < this.GridColumnCount - 1; i++)
            {
                if (this.m_LinksGrid[i][initialY] == GridPointState.Bend || this.m_LinksGrid[i][initialY] == GridPointState.Horizontal || this.m_LinksGrid[i][initialY] == GridPointState.CrossSection)
                {
                    break;
                }

                if (this.m_LinksGrid[i][initialY] == GridPointState.None)
                {
                    bendPositions.Add(i);
                }
            }

            // The list is reversed so the column farthest from the provider is tried first.
            // Example: cells None, Vertical, None, Horizontal in columns 1 to 4 give {3, 1}.
            return bendPositions.Reverse<int>().ToArray();
        }

        /// <summary>
        /// Checks if first bend is possible.
        /// </summary>
        /// <param name="bendPositions">The bend positions.</param>
        /// <param name="initialY">The initial y.</param>
        /// <param name="finalPosition">The final position.</param>
        /// <param name="linkPathPoints">The link path points.</param>
        /// <returns>True or False depending on existance of first bend.</returns>
        private bool CheckForFirstBendPoint(int[] bendPositions, int initialY, Point finalPosition, ref Point[] linkPathPoints)
        {
            // Stops at the first candidate that fits. CheckForSecondBend has already written the
            // second bend and the end point by then.
            for (int i = 0; i < bendPositions.Length; i++)
            {
                int x = bendPositions[i];
                Point firstBend = new Point(x, initialY);

                if (this.CheckForSecondBend(firstBend, finalPosition, ref linkPathPoints))
                {
                    linkPathPoints[ConstantMembers.FirstBendIndex] = firstBend;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Checks for second bend.
        /// </summary>
        /// <param name="firstBend">The first bend.</param>
        /// <param name="finalPosition">The final position.</param>
        /// <param name="linkPathPoints">The link path points.</param>
        /// <returns>True or False depending on existance of second bend.</returns>
        private bool CheckForSecondBend(Point firstBend, Point finalPosition, ref Point[] linkPathPoints)
        {
            int sign = 1;
            try
            {
                // sign is +1 when the vertical segment goes to higher rows and -1 when it goes to
                // lower rows.
                sign = (finalPosition.Y - firstBend.Y) / Math.Abs(finalPosition.Y - firstBend.Y);
            }
            catch (OverflowException)
            {
                sign = 0;
            }

            bool isYGreater = finalPosition.Y > firstBend.Y;

            do
            {
                // Each retry may have moved the end a row down, so the row is checked against the
                // grid height on every pass.
                if (finalPosition.Y >= this.GridRowCount)
                {
                    return false;
                }

                // This parses as (y < finalPosition.Y) == isYGreater, so the walk moves toward the
                // end row in either direction. Horizontal cells may be crossed, but Bend, Vertical
                // and CrossSection cells block.
                for (int y = firstBend.Y; y < finalPosition.Y == isYGreater; y += sign)
                {
                    if (this.m_LinksGrid[firstBend.X][y] == GridPointState.Bend || this.m_LinksGrid[firstBend.X][y] == GridPointState.Vertical || this.m_LinksGrid[firstBend.X][y] == GridPointState.CrossSection)
                    {
                        return false;
                    }
                }

                // The second bend sits in the bend column on the end row. CheckForFinalPoint moves
                // the end down a row when the last segment is blocked, and the loop then retries.
                linkPathPoints[ConstantMembers.SecondBendIndex] = new Point(firstBend.X, finalPosition.Y);
            }
            while (!this.CheckForFinalPoint(linkPathPoints[ConstantMembers.SecondBendIndex], ref finalPosition));

            linkPathPoints[ConstantMembers.ConsumerPointIndex] = finalPosition;

            // The second bend must land on a free cell.
            if (this.m_LinksGrid[linkPathPoints[ConstantMembers.SecondBendIndex].X][linkPathPoints[ConstantMembers.SecondBendIndex].Y] == GridPointState.None)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Checks for a provider final drop point on grid.
        /// </summary>
        /// <param name="secondBend">The second bend.</param>
        /// <param name="finalPosition">The final position.</param>
        /// <returns>True or False depending on existance of second bend.</returns>
        private bool CheckForFinalPoint(Point secondBend, ref Point finalPosition)
        {
            // The end column itself is not scanned. Once the end reaches the last two rows it is
            // accepted without this check, which bounds the retry loop in CheckForSecondBend.
            for (int x = secondBend.X; x < finalPosition.X; x++)
            {
                if (finalPosition.Y < this.GridRowCount - 2 && (this.m_LinksGrid[x][finalPosition.Y] == GridPointState.Bend || this.m_LinksGrid[x][finalPosition.Y] == GridPointState.Horizontal || this.m_LinksGrid[x][finalPosition.Y] == GridPointState.CrossSection))
                {
                    // This changes the caller's end point through ref, and the new row becomes the
                    // consumer point.
                    finalPosition.Y++;

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Modifies PNV Node.
        /// </summary>
        /// <param name="availableFinalPoints">The available final points.</param>
        /// <param name="modifyType">Type of the modify.</param>
        /// <returns>
        /// True or False depending on successul Modification.
        /// </returns>
        private bool ModifyElement(IEnumerable<Point> availableFinalPoints, IncrementType modifyType)
        {
            if (null == availableFinalPoints)
            {
                return false;
            }

            // Recorded so the next failed GetLinkPath can avoid resizing the same element again.
            this.m_IncrType = modifyType;

            // The resize receives the element's first position. An empty set throws
            // ArgumentOutOfRangeException, which GetLinkPath catches.
            this.ElementResize(availableFinalPoints.ElementAt(0));
            this.GridRefresh();

            // Always returns false, because nothing is placed in this pass; the caller retries
            // after the refresh.
            return false;
        }

        /// <summary>
        /// Specifies the link path points.
        /// </summary>
        /// <param name="initialPosition">The initial position.</param>
        /// <param name="firstBend">The first bend.</param>
        /// <param name="secondBend">The second bend.</param>
        /// <param name="finalPosition">The final position.</param>
        /// <returns>True or False depending on successul point addition.
        /// </returns>
        private bool SpecifyLinkPathPoints(Point initialPosition, Point firstBend, Point secondBend, Point finalPosition)
        {
            // Each line end is passed by ref so a failed SpecifyGridPoints collapses it to its
            // start, which turns that segment's rollback into a no-op.
            int firstLineEnd = firstBend.X, secondLineEnd = secondBend.Y, thirdLineEnd = finalPosition.X;

            // Segments are marked in path order and undone in reverse when a later one fails, so
            // no partial path stays on the grid. The second segment runs vertically along the
            // first bend's column.
            if (this.SpecifyGridPoints(initialPosition.X, ref firstLineEnd, firstBend.Y, true))
            {
                if (this.SpecifyGridPoints(firstBend.Y, ref secondLineEnd, firstBend.X, false))
                {
                    if (this.SpecifyGridPoints(secondBend.X, ref thirdLineEnd, secondBend.Y, true))
                    {
                        // Bends are written last, over the line marks the segments left at the
                        // corner cells.
                        this.m_LinksGrid[firstBend.X][firstBend.Y] = GridPointState.Bend;
                        this.m_LinksGrid[secondBend.X][secondBend.Y] = GridPointState.Bend;

                        return true;
                    }
                    else
                    {
                        this.ResetLinkPathPoints(secondBend.X, thirdLineEnd, secondBend.Y, true);
                    }
                }

                this.ResetLinkPathPoints(firstBend.Y, secondLineEnd, firstBend.X, false);
            }

            this.ResetLinkPathPoints(initialPosition.X, firstLineEnd, firstBend.Y, true);

            return false;
        }

        /// <summary>
        /// Assigns Grid points to link lines.
        /// </summary>
        /// <param name="initialPosition">The point along a single axis from where splits starts.</param>
        /// <param name="finalPosition">The point along a single axis where split ends; set to the initial position when no point is assigned.</param>
        /// <param name="staticPosition">The point along the perpendicular axis where the line is fixed.</param>
        /// <param name="isHorizontal">if set to <c>true</c> (lineType = Horizontal).</param>
        /// <returns>A single link path point</returns>
        private bool SpecifyGridPoints(int initialPosition, ref int finalPosition, int staticPosition, bool isHorizontal)
        {
            int sign = 1;
            try
            {
                sign = (finalPosition - initialPosition) / Math.Abs(finalPosition - initialPosition);
            }
            catch (OverflowException)
            {
                sign = 0;
            }

            bool isFinalPosGreater = finalPosition > initialPosition;

            // The first pass only checks, so nothing is written unless the whole segment fits. The
            // condition parses as (variable <= finalPosition) == isFinalPosGreater, walking toward
            // finalPosition in either direction.
            for (int variable = initialPosition; variable <= finalPosition == isFinalPosGreater; variable += sign)
            {
                // Horizontal lines index [x][row], and vertical lines index [column][y].
                GridPointState linePoint = isHorizontal ? this.m_LinksGrid[variable][staticPosition] : this.m_LinksGrid[staticPosition][variable];

                if (linePoint == GridPointState.CrossSection || linePoint == GridPointState.Bend ||
                    linePoint == (isHorizontal ? GridPointState.Horizontal : GridPointState.Vertical))
                {
                    finalPosition = initialPosition;
                    return false;
                }
            }

            for (int variable = initialPosition; variable <= finalPosition == isFinalPosGreater; variable += sign)
            {
                GridPointState checkPoint = GridPointState.None;

                if (isHorizontal)
                {
                    checkPoint = this.m_LinksGrid[variable][staticPosition];
                }
                else
                {
                    checkPoint = this.m_LinksGrid[staticPosition][variable];
                }

                // A line of the other direction becomes CrossSection, and continue keeps that
                // value from being overwritten below.
                switch (checkPoint)
                {
                    case GridPointState.Vertical:
                        if (isHorizontal)
                        {
                            this.m_LinksGrid[variable][staticPosition] = GridPointState.CrossSection;
                            continue;
                        }

                        return false;
                    case GridPointState.Horizontal:
                        if (isHorizontal)
                        {
                            return false;
                        }

                        this.m_LinksGrid[staticPosition][variable] = GridPointState.CrossSection;
                        continue;
                    case GridPointState.CrossSection:
                    case GridPointState.Bend:
                        return false;
                    default:
                        break;
                }

                if (isHorizontal)
                {
                    this.m_LinksGrid[variable][staticPosition] = GridPointState.Horizontal;
                }
                else
                {
                    this.m_LinksGrid[staticPosition][variable] = GridPointState.Vertical;
                }
            }

            return true;
        }

        /// <summary>
        /// Restores link points if invalid link path is achieved.
        /// </summary>
        /// <param name="initialPosition">The point along a single axis from where splits starts.</param>
        /// <param name="finalPosition">The point along a single axis where split ends.</param>
        /// <param name="staticPosition">The point along the perpendicular axis where the line is fixed.</param>
        /// <param name="isHorizontal">if set to <c>true</c> (lineType = Horizontal).</param>
        private void ResetLinkPathPoints(int initialPosition, int finalPosition, int staticPosition, bool isHorizontal)
        {
            // Undoes SpecifyGridPoints over the same range. A CrossSection cell goes back to the
            // other direction, this direction's mark goes back to None, and other cells are kept.
            int sign = 1;
            try
            {
                sign = (finalPosition - initialPosition) / Math.Abs(finalPosition - initialPosition);
            }
            catch (ArithmeticException)
            {
                // Equal ends divide by zero here. With sign 0 and equal ends the loop below never
                // runs, so a collapsed segment resets nothing.
                sign = 0;
            }

            bool isFinalPosGreater = finalPosition > initialPosition;

            for (int variable = initialPosition; variable <= finalPosition == isFinalPosGreater; variable += sign)
            {
                GridPointState checkPoint;

                if (isHorizontal)
                {
                    checkPoint = this.m_LinksGrid[variable][staticPosition];
                }
                else
                {
                    checkPoint = this.m_LinksGrid[staticPosition][variable];
                }

                switch (checkPoint)
                {
                    case GridPointState.CrossSection:
                        if (isHorizontal)
                        {
                            this.m_LinksGrid[variable][staticPosition] = GridPointState.Vertical;
                        }
                        else
                        {
                            this.m_LinksGrid[staticPosition][variable] = GridPointState.Horizontal;
                        }
                        break;
                    case GridPointState.Horizontal:
                        if (isHorizontal)
                        {
                            this.m_LinksGrid[variable][staticPosition] = GridPointState.None;
                        }

                        break;
                    case GridPointState.Vertical:
                        if (!isHorizontal)
                        {
                            this.m_LinksGrid[staticPosition][variable] = GridPointState.None;
                        }

                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}

/*
 * Tracks progress as points crossed out of a total, where the innermost unfinished level may hold
 * one nested stack that subdivides the span of its next point. insertPoints and crossProgressPoint
 * both recurse to the innermost level. A nested stack is dropped once all its points are crossed,
 * and the parent's next point must then be crossed to move on. getCurrentPosition turns the whole
 * chain into a value within a given range.
 */
namespace com.obrotro.wi.install.progress {
    public class ProgressPointsStack {
        
        private int totalPoints;
        
        private int currentPoint;
        
        private com.obrotro.wi.install.progress.ProgressPointsStack nestedPoints;
        
        public ProgressPointsStack(int totalPoints) {
            this.currentPoint = 0;
            this.nestedPoints = null;
            this.totalPoints = totalPoints;
        }
        
        /// <summary>
        /// The new stack is added only at the innermost level, and that level throws if it is
        /// already complete, so points can't be inserted after its last point is crossed.
        /// </summary>
        public virtual void insertPoints(int totalNestedPoints) {
            if ((this.nestedPoints != null)) {
                this.nestedPoints.insertPoints(totalNestedPoints);
            }
            else {
                if (this.isComplete()) {
                    throw new java.lang.RuntimeException(new java.lang.StringBuffer().append("ProgressPointsStack Coding Error: Attempted to insert ").append(totalNestedPoints).append(" points post completion").ToString());
                }
                this.nestedPoints = new com.obrotro.wi.install.progress.ProgressPointsStack(totalNestedPoints);
            }
        }
        
        /// <summary>
        /// At the innermost level, points must be crossed one at a time and in order, from 1 to
        /// totalPoints; skipping or repeating one throws. Finishing a nested stack doesn't advance
        /// this level's currentPoint.
        /// </summary>
        public virtual void crossProgressPoint(int point) {
            if ((this.nestedPoints != null)) {
                this.nestedPoints.crossProgressPoint(point);
                if (this.nestedPoints.isComplete()) {
                    this.nestedPoints = null;
                }
            }
            else {
                if (this.isComplete()) {
                    throw new java.lang.RuntimeException(new java.lang.StringBuffer().append("ProgressPointsStack Coding Error: Attempted to cross progress point ").append(point).append(" post completion").ToString());
                }
                if ((point != (this.currentPoint + 1))) {
                    throw new java.lang.RuntimeException(new java.lang.StringBuffer().append("ProgressPointsStack Coding Error: Attempted to cross point ").append(point).append(", current point is ").append(this.currentPoint).ToString());
                }
                this.currentPoint = point;
            }
        }
        
        /// <summary>
        /// A stack built with 0 points is complete from the start.
        /// </summary>
        public virtual bool isComplete() {
            return (this.currentPoint == this.totalPoints);
        }
        
        /// <summary>
        /// Example: 4 points over 0..100 with 1 crossed gives 25. Add a nested stack of 5 points
        /// with 2 crossed, and the range 25..50 is split into steps of 5, so 35 is returned.
        /// </summary>
        public virtual double getCurrentPosition(double min, double max) {
            double currentPointLength;
            double oldpoint;
            double localMax;
            currentPointLength = (max - min);
            oldpoint = (currentPointLength / this.totalPoints);
            localMax = ((this.currentPoint * oldpoint) + min);
            if ((this.nestedPoints == null)) {
                return localMax;
            }
            else {
                double nestedMax;
                nestedMax = (localMax + oldpoint);
                return this.nestedPoints.getCurrentPosition(localMax, nestedMax);
            }
        }
        
        public virtual object MemberwiseClone() {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            object result = base.MemberwiseClone();
            return result;
        }
        
        public override string ToString() {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}

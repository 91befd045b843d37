/*
 * A ProgressPoints implementation whose methods do nothing, so progress can be reported through it
 * with no effect and no order checks.
 */
namespace com.obrotro.wi.install.progress {
    public class NullProgressPoints : com.obrotro.wi.install.progress.ProgressPoints {
        
        public NullProgressPoints() {
        }
        
        /// <summary>
        /// Any count, including zero or a negative one, is accepted and ignored.
        /// </summary>
        public virtual void insertProgressPoints(int points) {
        }
        
        public virtual void crossProgressPoint(int point) {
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

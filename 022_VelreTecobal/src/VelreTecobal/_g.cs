namespace VelreTecobal
{
    /// <summary>
    /// The global library under the name some parts write it in full (VelreTecobal._g.d.X,
    /// VelreTecobal._g.g.Y): the same classes, reached through inheritance.
    /// </summary>
    public class _g
    {
        protected _g()
        {
        }

        public class d : global::_g.d
        {
            protected d()
            {
            }
        }

        public class g : global::_g.g
        {
            protected g()
            {
            }
        }
    }
}

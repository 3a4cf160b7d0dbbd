// Stand-in for IdentityMine.Avalon.Controls.Rotater3DTransition (not served here), written from the
// navigator's use: FrontMaterial is shown on a plane filling the control, Rotate() turns the plane
// about its vertical axis to AngleRotateTo and then raises RotateCompleted.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;

namespace IdentityMine.Avalon.Controls
{
    public class Rotater3DTransition : Decorator
    {
        public static readonly DependencyProperty AngleRotateToProperty =
            DependencyProperty.Register("AngleRotateTo", typeof(double), typeof(Rotater3DTransition), new PropertyMetadata(0d));

        public static readonly DependencyProperty FrontMaterialProperty =
            DependencyProperty.Register("FrontMaterial", typeof(Material), typeof(Rotater3DTransition),
                new PropertyMetadata(null, (d, e) => ((Rotater3DTransition)d).m_oModel.Material = (Material)e.NewValue));

        public event EventHandler RotateCompleted;

        private readonly AxisAngleRotation3D m_oRotation = new AxisAngleRotation3D(new Vector3D(0, 1, 0), 0);
        private readonly GeometryModel3D m_oModel = new GeometryModel3D();

        public Rotater3DTransition()
        {
            m_oModel.Transform = new RotateTransform3D(m_oRotation);
            var oViewport = new Viewport3D
            {
                // A 45 degree camera at this distance sees exactly the unit width of the plane.
                Camera = new PerspectiveCamera(new Point3D(0, 0, 0.5 / Math.Tan(Math.PI / 8)), new Vector3D(0, 0, -1), new Vector3D(0, 1, 0), 45)
            };
            var oGroup = new Model3DGroup();
            oGroup.Children.Add(new AmbientLight(Colors.White));
            oGroup.Children.Add(m_oModel);
            oViewport.Children.Add(new ModelVisual3D { Content = oGroup });
            Child = oViewport;
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo p_oSizeInfo)
        {
            base.OnRenderSizeChanged(p_oSizeInfo);
            // The plane is one unit wide and as high as the control's aspect ratio demands.
            double fHalfHeight = ActualWidth > 0 ? ActualHeight / ActualWidth / 2 : 0.5;
            m_oModel.Geometry = new MeshGeometry3D
            {
                Positions = new Point3DCollection { new Point3D(-0.5, -fHalfHeight, 0), new Point3D(0.5, -fHalfHeight, 0), new Point3D(0.5, fHalfHeight, 0), new Point3D(-0.5, fHalfHeight, 0) },
                TriangleIndices = new Int32Collection { 0, 1, 2, 0, 2, 3 },
                TextureCoordinates = new PointCollection { new Point(0, 1), new Point(1, 1), new Point(1, 0), new Point(0, 0) }
            };
        }

        public void Rotate()
        {
            var oAnimation = new DoubleAnimation((double)GetValue(AngleRotateToProperty), TimeSpan.FromSeconds(0.5));
            oAnimation.Completed += (s, e) => RotateCompleted?.Invoke(this, EventArgs.Empty);
            m_oRotation.BeginAnimation(AxisAngleRotation3D.AngleProperty, oAnimation);
        }
    }
}

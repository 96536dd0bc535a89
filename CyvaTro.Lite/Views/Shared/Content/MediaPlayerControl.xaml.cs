/*
 * Drives the media element declared in the XAML from play, pause and stop buttons, a timeline
 * slider and a volume slider. A dispatcher timer started in the constructor polls every 0.1 s and
 * moves the timeline slider to the playback position. While the user drags the timeline that
 * update is skipped, and the position is only seeked once the drag ends. Each change in the
 * slider's value, from the timer or from the user, refreshes the elapsed and total time labels.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace CyvaTro.Lite.Views.Shared.Content;

/// <summary>
///     A media player control.
/// </summary>
public partial class MediaPlayer : UserControl
{
    public static readonly DependencyProperty SourceProperty =
        DependencyProperty.Register(nameof(Source), typeof(Uri), typeof(MediaPlayer),
            new PropertyMetadata(null));

    public MediaPlayer()
    {
        InitializeComponent();

        var timer = new DispatcherTimer();
        timer.Interval = TimeSpan.FromSeconds(0.1);
        timer.Tick += timer_Tick;
        timer.Start();
    }

    /// <summary>
    /// Set while the timeline thumb is being dragged, so the timer tick does not pull the thumb
    /// back to the current position.
    /// </summary>
    private bool _isUserDraggingTimeline { get; set; }

    private bool _isUserDraggingVolume { get; set; }

    public Uri Source
    {
        get => (Uri)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    private void btnPlay_Click(object sender, RoutedEventArgs e)
    {
        mediaPlayer.Play();
    }

    private void btnPause_Click(object sender, RoutedEventArgs e)
    {
        mediaPlayer.Pause();
    }

    private void btnStop_Click(object sender, RoutedEventArgs e)
    {
        mediaPlayer.Stop();
    }

    /// <summary>
    ///     Occurs on each tick of the timer.
    /// </summary>
    /// <param name="sender">The sender that triggered this event.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void timer_Tick(object sender, EventArgs e)
    {
        // Check if the source has been set.
        if (mediaPlayer.Source != null)
            if (mediaPlayer.NaturalDuration.HasTimeSpan && !_isUserDraggingTimeline)
            {
                timelineSlider.Minimum = 0;
                // For a 125-second clip the slider runs from 0 to 125, and a position of 61 s puts
                // the thumb at 61.
                timelineSlider.Maximum = mediaPlayer.NaturalDuration.TimeSpan.TotalSeconds;
                timelineSlider.Value = mediaPlayer.Position.TotalSeconds;
            }
    }

    private void timeline_DragStarted(object sender, DragStartedEventArgs e)
    {
        _isUserDraggingTimeline = true;
    }

    private void timeline_DragCompleted(object sender, DragCompletedEventArgs e)
    {
        _isUserDraggingTimeline = false;
        // Seeking happens once when the drag ends, rather than on every value change during the
        // drag.
        mediaPlayer.Position = TimeSpan.FromSeconds(timelineSlider.Value);
    }

    private void timeline_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
        // mm:ss shows only the minutes and seconds parts, so 61 s reads "01:01" and hours are not
        // shown.
        timeCurrentLabel.Text = $@"{TimeSpan.FromSeconds(timelineSlider.Value):mm\:ss}";
        if (mediaPlayer.NaturalDuration.HasTimeSpan)
            timeMaxLabel.Text = $@"{mediaPlayer.NaturalDuration.TimeSpan:mm\:ss}";
    }

    private void volume_DragStarted(object sender, DragStartedEventArgs e)
    {
        _isUserDraggingVolume = true;
    }

    private void volume_DragCompleted(object sender, DragCompletedEventArgs e)
    {
        _isUserDraggingVolume = false;
        mediaPlayer.Volume = volumeSlider.Value;
    }

    /// <summary>
    /// Volume follows the slider on every value change, including clicks that do not start a drag.
    /// </summary>
    private void volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
    {
        mediaPlayer.Volume = volumeSlider.Value;
    }

    /// <summary>
    /// Playback starts as soon as the media element is loaded.
    /// </summary>
    private void mediaPlayer_Loaded(object sender, RoutedEventArgs e)
    {
        mediaPlayer.Play();
    }
}

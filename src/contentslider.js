// Shows one div.contentdiv of each div.contentslider at a time, and moves to the next one
// every few seconds.
(function () {
    var interval = 5000;

    function start(slider) {
        var divs = slider.querySelectorAll('.contentdiv');
        var current = 0;
        if (divs.length === 0) {
            return;
        }
        divs[current].classList.add('active');
        setInterval(function () {
            divs[current].classList.remove('active');
            current = (current + 1) % divs.length;
            divs[current].classList.add('active');
        }, interval);
    }

    document.addEventListener('DOMContentLoaded', function () {
        var sliders = document.querySelectorAll('.contentslider');
        for (var i = 0; i < sliders.length; i++) {
            start(sliders[i]);
        }
    });
})();

-- Sample data for the start command and the tests; specials are dated from the day it is loaded.
INSERT INTO ItemCategoryLow VALUES (1), (2), (3);

INSERT INTO LegalEntity VALUES (1, 'Karoo Crafts'), (2, 'Cape Homeware');

-- Low category 1 (high category 1): eight published items and one unpublished;
-- low category 2 (high category 2): three; low category 3: none.
INSERT INTO StockItem (ItemId, Name, Description, SellingPricePerUnit, SpecialPrice, SpecialStart, SpecialEnd,
    LegalEntityId, LowCategoryId, HighCategoryId, PublishItem) VALUES
(1, 'Apron', 'Cotton apron', 120.00, NULL, NULL, NULL, 1, 1, 1, TRUE),
(2, 'Basket', 'Hand-woven basket of river reeds', 95.50, NULL, NULL, NULL, 1, 1, 1, TRUE),
(3, 'Candle', 'Beeswax candle that burns for ten hours', 80.00, 60.00, CURDATE() - INTERVAL 2 DAY, CURDATE() + INTERVAL 5 DAY, 2, 1, 1, TRUE),
(4, 'Doormat', 'Coir doormat', 150.00, 99.00, CURDATE() - INTERVAL 20 DAY, CURDATE() - INTERVAL 5 DAY, 2, 1, 1, TRUE),
(5, 'Enamel Mug', 'Blue enamel camping mug', 45.00, NULL, NULL, NULL, 1, 1, 1, TRUE),
(6, 'Flask', 'Steel flask', 210.00, NULL, NULL, NULL, 2, 1, 1, TRUE),
(7, 'Glass Jar', 'Glass jar with a clip lid', 35.00, NULL, NULL, NULL, 1, 1, 1, TRUE),
(8, 'Hammock', 'Canvas hammock', 499.99, NULL, NULL, NULL, 2, 1, 1, TRUE),
(9, 'Ironing Board', 'Folding ironing board', 350.00, NULL, NULL, NULL, 1, 1, 1, FALSE),
(10, 'Kettle', 'Stove-top kettle', 260.00, NULL, NULL, NULL, 2, 2, 2, TRUE),
(11, 'Lamp', 'Reading lamp with a brass arm', 330.00, NULL, NULL, NULL, 1, 2, 2, TRUE),
(12, 'Mirror', 'Round mirror', 180.00, NULL, NULL, NULL, 2, 2, 2, TRUE);

-- The Apron's file is in src/uploads/1/; the Basket's is missing.
INSERT INTO Photo (ItemId, Filename, Path) VALUES
(1, 'apron.png', '~/uploads/1/apron.png'),
(2, 'basket.png', '~/uploads/2/basket.png');

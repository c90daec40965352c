Ending 17
end()
